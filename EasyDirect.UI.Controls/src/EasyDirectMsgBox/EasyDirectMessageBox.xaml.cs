/*
 * Shows a themed modal message box with WPF MessageBox-style buttons, icon and result, plus an
 * optional download link. The static Show overloads and ShowUpdateMessageBox all go through
 * ShowCore, which builds an instance, fills it through InitializeMessageBox, blocks in ShowDialog
 * and then reads MessageBoxResult. Each button command stores its result, detaches the Closing
 * handler and closes the window. Any other close, such as the title-bar button, runs
 * OnMessageBoxClosing, which replaces the result with the default passed in. The dependency
 * properties carry the text, icon, button set and link state to the markup.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interop;
using DevExpress.Xpf.Core;
using EasyDirect.UI.Common.Commands;

namespace EasyDirect.UI.Controls.EasyDirectMsgBox
{
    [ExcludeFromCodeCoverage]
    public partial class EasyDirectMessageBox : DXWindow
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EasyDirectMessageBox), new PropertyMetadata(null));

        public static readonly DependencyProperty MessageBoxImageProperty = DependencyProperty.Register("MessageBoxImage", typeof(MessageBoxImage), typeof(EasyDirectMessageBox), new PropertyMetadata(MessageBoxImage.None));

        public static readonly DependencyProperty ButtonProperty = DependencyProperty.Register("Button", typeof(MessageBoxButton), typeof(EasyDirectMessageBox), new PropertyMetadata(MessageBoxButton.OK));

        public static readonly DependencyProperty IsUrlPresentProperty = DependencyProperty.Register("IsUrlPresent", typeof(bool), typeof(EasyDirectMessageBox), new PropertyMetadata(false));

        public static readonly DependencyProperty DownloadLinkDisplayTextProperty = DependencyProperty.Register("DownloadLinkDisplayText", typeof(string), typeof(EasyDirectMessageBox), new PropertyMetadata(null));

        /// <summary>
        /// Result given back when the window closes without a button command; it is set only by
        /// InitializeMessageBox.
        /// </summary>
        private MessageBoxResult defaultResult;
        /// <summary>
        /// Value read through MessageBoxResult; it is written by the button commands or, on any
        /// other close, by OnMessageBoxClosing.
        /// </summary>
        private MessageBoxResult dialogResult;

        public EasyDirectMessageBox()
        {
            // The commands are created before InitializeComponent, so they already hold values
            // when the markup is loaded; these properties raise no change notification.
            OkCommand = new RelayCommand(ExecuteOkCommand);
            CancelCommand = new RelayCommand(ExecuteCancelCommand);
            YesCommand = new RelayCommand(ExecuteYesCommand);
            NoCommand = new RelayCommand(ExecuteNoCommand);

            Button = MessageBoxButton.OK;

            // Subscribed for every instance; the button commands detach it before closing so that
            // it does not overwrite their result.
            Closing += OnMessageBoxClosing;

            InitializeComponent();
        }

        protected Window Container
        { get { return Parent as Window; } }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public MessageBoxImage MessageBoxImage
        {
            get {
                    var messageboxImage = GetValue(MessageBoxImageProperty);
                    // Falls back to None if the stored value is null.
                    return messageboxImage == null ? MessageBoxImage.None : (MessageBoxImage)(messageboxImage);
                }
            set { SetValue(MessageBoxImageProperty, value); }
        }

        public MessageBoxButton Button
        {
            get
            {
                var button = GetValue(ButtonProperty);
                return button == null ? MessageBoxButton.OK : (MessageBoxButton)(button);
            }
            set { SetValue(ButtonProperty, value); }
        }

        public bool IsUrlPresent
        {
            get { return (bool)GetValue(IsUrlPresentProperty); }
            set { SetValue(IsUrlPresentProperty, value); }
        }

        public string DownloadLinkDisplayText
        {
            get { return (string)GetValue(DownloadLinkDisplayTextProperty); }
            set { SetValue(DownloadLinkDisplayTextProperty, value); }
        }

        /// <summary>
        /// Static, so one value is shared by every message box in the process.
        /// </summary>
        public static String OkButtonText { get; set; }
        
        public static String YesButtonText { get; set; }

        public static String NoButtonText { get; set; }

        public static String CancelButtonText { get; set; }

        /// <summary>
        /// Read after ShowDialog returns; until the window closes it holds the field's default
        /// value, MessageBoxResult.None.
        /// </summary>
        public MessageBoxResult MessageBoxResult
        {
            get
            {
                return dialogResult;
            }
        }

        public RelayCommand OkCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        public RelayCommand YesCommand { get; private set; }

        public RelayCommand NoCommand { get; private set; }

        /// <summary>
        /// Without an owner, the box is made topmost and centred on the screen (see
        /// InitializeMessageBox).
        /// </summary>
        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return ShowCore(null, messageText, caption, button, icon, defaultResult, false, String.Empty);
        }

        public static MessageBoxResult Show(Window owner, string messageText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return ShowCore(owner, messageText, caption, button, icon, defaultResult, false, String.Empty);
        }

        /// <summary>
        /// Fixed to an OK button, the Asterisk icon and OK as the default result, and turns on the
        /// download link with downloadText as its label.
        /// </summary>
        public static MessageBoxResult ShowUpdateMessageBox(Window owner, string messageText, string caption, string downloadText)
        {
            return ShowCore(owner, messageText, caption, MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, MessageBoxResult.OK, true, downloadText);
        }

        private static MessageBoxResult ShowCore(Window owner, string messageText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, bool isurlPresent, string downloadText)
        {           
            // Fails in browser-hosted (XBAP) applications before any window is created.
            if (BrowserInteropHelper.IsBrowserHosted) { throw new InvalidOperationException("Static methods for MessageBoxes are not available in XBAP. Use the instance ShowMessageBox methods instead."); }
            var msgBox = new EasyDirectMessageBox();
            msgBox.InitializeMessageBox(owner, messageText, caption, button, icon, defaultResult, isurlPresent, downloadText);
            // Blocks until the window closes, so the result read next is final.
            msgBox.ShowDialog();

            return msgBox.MessageBoxResult;
        }

        /// <summary>
        /// With no owner the box has no window to stay above, so it is made topmost and centred on
        /// the screen instead; when an owner is given, Topmost and the startup location are left as
        /// they are.
        /// </summary>
        protected void InitializeMessageBox(Window msgBoxOwner, string msgBoxText, string msgBoxCaption, MessageBoxButton msgBoxButton, MessageBoxImage image, MessageBoxResult msgBoxDefaultResult, bool isurlPresent, string downloadText)
        {
            if (msgBoxOwner != null)
            {
                Owner = msgBoxOwner;
            }
            else
            {
                Topmost = true;
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            Text = msgBoxText;
            Title = msgBoxCaption;
            Button = msgBoxButton;

            // Only stored here; it is applied later, and only if the window is closed by something
            // other than a button command.
            defaultResult = msgBoxDefaultResult;
            MessageBoxImage = image;
            DownloadLinkDisplayText = downloadText;
            IsUrlPresent = isurlPresent;
        }

        private void ExecuteNoCommand()
        {
            dialogResult = MessageBoxResult.No;
            // Detaching first keeps OnMessageBoxClosing from replacing No with the default result
            // during Close.
            Closing -= OnMessageBoxClosing;
            Close();
        }

        private void ExecuteYesCommand()
        {
            dialogResult = MessageBoxResult.Yes;
            Closing -= OnMessageBoxClosing;
            Close();
        }

        private void ExecuteCancelCommand()
        {
            dialogResult = MessageBoxResult.Cancel;
            Closing -= OnMessageBoxClosing;
            Close();
        }

        private void ExecuteOkCommand()
        {
            dialogResult = MessageBoxResult.OK;
            Closing -= OnMessageBoxClosing;
            Close();
        }

        private void OnMessageBoxClosing(object sender, CancelEventArgs cancelEventArgs)
        {
            // Reached only for closes not started by a command, such as the title-bar close
            // button: with a defaultResult of None, ShowCore then returns None.
            dialogResult = defaultResult;
        }
    }
}
