/*
 * Keeps the executor name and the messages gathered while something runs. Coded errors are wrapped
 * as exceptions before they are added. The message list is created with the object and exposed
 * read-only, so it is never null and callers add to the same instance. Clear empties that list but
 * leaves ExecutorName as it is.
 */
using Brabevex.Message;
using Brabevex.Exception;

namespace Brabevex.Dto
{
    public class BrabevexExecutionInfo
    {
        private string brabevexExecutorName = "";

        private BrabevexMessageList brabevexMessages = new BrabevexMessageList();

        #region Public properties

        public string ExecutorName
        {
            get { return this.brabevexExecutorName; }
            set { this.brabevexExecutorName = value; }
        }

        public BrabevexMessageList Messages
        {
            get { return this.brabevexMessages; }
        }

        #endregion

        #region Public methods

        public void AddMessage(IBrabevexMessage message)
        {
            this.brabevexMessages.Add(message);
        }

        /// <summary>
        /// Adds the thread's last coded error as a message, with its exception as the inner one.
        /// </summary>
        public void AddMessage(BrabevexExceptionInfo e)
        {
            this.brabevexMessages.Add(new BrabevexException(e.FullDescription, e.SException));
        }

        public void Clear()
        {
            this.brabevexMessages.Clear();
        }
        #endregion
    } // BrabevexExecutionInfo
} // Brabevex.Dto
