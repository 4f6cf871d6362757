/*
 * Exception carrying the native status that caused a failure; constructors given no status record
 * IppStatus.Error.
 */
namespace NORVOLOR.Ipp
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class IppException : Exception
    {
        /// <summary>
        /// Runs the one-time native setup when the type is first used; Init's guard flag stops this
        /// from re-entering the setup.
        /// </summary>
        static IppException()
        {
            IppUtils.Init();
        }

        public IppException()
        {
            this.IppResult = IppStatus.Error;
        }

        public IppException(string message) :
            base(message)
        {
            this.IppResult = IppStatus.Error;
        }

        public IppException(string message, Exception innerException) :
            base(message, innerException)
        {
            this.IppResult = IppStatus.Error;
        }

        /// <summary>
        /// IppResult is not read back from info, so a deserialized instance keeps the property's
        /// default value.
        /// </summary>
        protected IppException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }

        public IppException(IppStatus status) : base(IppUtils.GetMessageForIppStatus(status))
        {
            this.IppResult = status;
        }

        public IppStatus IppResult { get; }
    }
}
