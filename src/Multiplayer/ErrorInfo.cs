/*
 * Mutable record of an error code, a message and an ErrorType.
 */
namespace Multiplayer
{
    public class ErrorInfo
    {
        private int _errorCode;
        private string _errorMessage;
        private ErrorType _errorType;

        /// <summary>
        /// Copies the three fields of another ErrorInfo, after which the two objects change
        /// independently. A null argument throws.
        /// </summary>
        public ErrorInfo(ErrorInfo errorInfo)
        {
            _errorCode = errorInfo.errorCode;
            _errorMessage = errorInfo.errorMessage;
            _errorType = errorInfo.errorType;
        }

        /// <summary>
        /// Leaving out errorType sets it to NoError, even when the code is non-zero.
        /// </summary>
        public ErrorInfo(int errorCode, string errorMessage, ErrorType errorType = ErrorType.NoError)
        {
            _errorCode = errorCode;
            _errorMessage = errorMessage;
            _errorType = errorType;
        }

        public int errorCode {
            set {_errorCode = value;}
            get {return _errorCode;}
        }

        public string errorMessage {
            set {_errorMessage = value;}
            get {return _errorMessage;}
        }

        public ErrorType errorType {
            set {_errorType = value;}
            get {return _errorType;}
        }

    }
}
