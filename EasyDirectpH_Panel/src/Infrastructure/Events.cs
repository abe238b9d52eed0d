namespace EasyDirectpH_Panel.Infrastructure
{
    using System;
    using Microsoft.Deployment.WindowsInstaller;
    using Prism.Events;

    /// <summary>
    /// The installation module has started: the shell hides its splash and shows the wizard.
    /// </summary>
    public class HideSplashEvent : PubSubEvent<EventArgs>
    {
    }

    /// <summary>
    /// The user confirmed cancelling the wizard: the shell closes.
    /// </summary>
    public class CancelEvent : PubSubEvent<EventArgs>
    {
    }

    /// <summary>
    /// The state of the current page changed: the navigation buttons read it again.
    /// </summary>
    public class RefreshEvent : PubSubEvent<EventArgs>
    {
    }

    /// <summary>
    /// The Next button takes the focus.
    /// </summary>
    public class SetFocusEvent : PubSubEvent<EventArgs>
    {
    }

    /// <summary>
    /// The summary page's database check has finished.
    /// </summary>
    public class DBOperationCompletedEvent : PubSubEvent<EventArgs>
    {
    }

    /// <summary>
    /// A question or message for the user; the subscriber answers in <see cref="UserInputRequestedEventArgs.Result"/>
    /// before Publish returns.
    /// </summary>
    public class UserInputRequested : PubSubEvent<UserInputRequestedEventArgs>
    {
    }

    /// <summary>
    /// A message box request of the installation and its answer.
    /// </summary>
    public class UserInputRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes the request.
        /// </summary>
        public UserInputRequestedEventArgs(string message, MessageButtons buttons, MessageIcon icon, MessageDefaultButton defaultButton)
        {
            this.Message = message;
            this.Buttons = buttons;
            this.Icon = icon;
            this.DefaultButton = defaultButton;
            this.Result = MessageResult.None;
        }

        public string Message { get; }

        public MessageButtons Buttons { get; }

        public MessageIcon Icon { get; }

        public MessageDefaultButton DefaultButton { get; }

        /// <summary>
        /// The user's answer.
        /// </summary>
        public MessageResult Result { get; set; }
    }
}
