namespace QuateLin.Common
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// A question for the user: its title, text and buttons, and the action to run for each answer.
    /// The window that shows it reads its buttons and calls RunAction with the answer.
    /// </summary>
    internal class CheckContext
    {
        private MessageBoxButtons buttons = MessageBoxButtons.OK;
        private Action okAction;
        private Action cancelAction;
        private Action yesAction;

        public string Title { get; set; }

        public string Notification { get; set; }

        public MessageBoxButtons GetButtons()
        {
            return buttons;
        }

        public void SetButtons(MessageBoxButtons value)
        {
            buttons = value;
        }

        public void SetOkAction(Action action)
        {
            okAction = action;
        }

        public void SetCancelAction(Action action)
        {
            cancelAction = action;
        }

        public void SetYesAction(Action action)
        {
            yesAction = action;
        }

        /// <summary>
        /// Runs the action set for the answer; an answer with no action does nothing.
        /// </summary>
        public void RunAction(DialogResult answer)
        {
            var action = answer == DialogResult.OK ? okAction
                : answer == DialogResult.Cancel ? cancelAction
                : answer == DialogResult.Yes ? yesAction
                : null;
            action?.Invoke();
        }
    }
}
