namespace Multiplayer {
    using System;

    /// <summary>
    /// Base of every command, made with an id: a set of CommandOpt bits and the Execute/Dispose
    /// pair that derived commands override.
    /// </summary>
    public abstract class Command {

        /// <summary>
        /// CommandOpt bits OR-ed together; 0 means no option is set.
        /// </summary>
        private int _options;

        public Command(string id) {

            this._options = 0;
        }

        /// <summary>
        /// Sets the given option bits, e.g. SetOptions(CommandOpt.AutoDispose). Bits already set
        /// stay set.
        /// </summary>
        public void SetOptions(params CommandOpt[] options) {

            if (options != null) {

                for (int i = 0; i < options.Length; i++) {

                    this._options |= (int)options[i];
                }
            }
        }

        /// <summary>
        /// True only when every bit of the option is set.
        /// </summary>
        public bool HasOptions(CommandOpt option) {

            return (this._options & (int)option) == (int)option;
        }

        public virtual void Execute() {
        }

        public virtual void Dispose() {
        }

        /// <summary>
        /// Copies the delegate first so the null check and the call see the same value; a null
        /// delegate does nothing.
        /// </summary>
        protected void RaiseEvent<T>(Action<T> action, T param) {

            var objAction = action;
            if (objAction != null)
                objAction(param);
        }

        protected void RaiseEvent<T1, T2>(Action<T1, T2> action, T1 param1, T2 param2) {

            var objAction = action;
            if (objAction != null)
                objAction(param1, param2);
        }
    }
}
