namespace EasyDirectpH_Panel.Infrastructure.PrintControl
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    ///     Helper class to print contents of a <see cref="RichTextBox" />. Prints each page depending
    ///     on the defined
    ///     margins. The control will be automatically fit into these margins. If preferred, <b>Margins</b>
    ///     can be set
    ///     before passing the <see cref="PrintDocument" />.
    /// </summary>
    public class RichTextBoxPrintHelper
    {
        #region Rich Text Box Print Structures

        /// <summary>
        /// Layout mirrors the Win32 CHARFORMAT structure, so field order and types must not change;
        /// Size must be set to the marshalled size before the struct is sent.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct CHARFORMATSTRUCT
        {
            public int  Size;
            public uint Mask;
            public uint Effects;
            public int  YHeight;
            public int  YOffset;
            public int  TextColor;

            public byte CharSet;

            public byte PitchAndFamily;

            /// <summary>
            /// FaceName is marshalled inline as exactly 32 chars, matching the fixed-size face name
            /// buffer of the native structure.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] FaceName;
        }

        /// <summary>
        ///     Contains information about a range of characters in a rich edit control.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct STRUCT_CHARRANGE
        {
            /// <summary>
            ///     Minimum of the character range.
            /// </summary>
            public int Min;

            /// <summary>
            ///     Maximum of the character range.
            /// </summary>
            public int Max;
        } ;

        /// <summary>
        ///     Contains information about a rich edit control.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct STRUCT_FORMATRANGE
        {
            /// <summary>
            /// Field order must match the native FORMATRANGE layout, because the struct is copied
            /// byte for byte into unmanaged memory before EM_FORMATRANGE.
            /// </summary>
            public IntPtr           Hdc;
            public IntPtr           Hdctarget;
            public STRUCT_RECT      Rc;
            public STRUCT_RECT      Rectpage;
            public STRUCT_CHARRANGE Chrg;
        }

        /// <summary>
        ///     Contains information about a rectangle.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct STRUCT_RECT
        {
            /// <summary>
            ///     X coordinate of the upper-left corner.
            /// </summary>
            public int Left;

            /// <summary>
            ///     Y coordinate of the upper-left corner.
            /// </summary>
            public int Top;

            /// <summary>
            ///     X coordinate of the lower-right corner.
            /// </summary>
            public int Right;

            /// <summary>
            ///     Y coordinate of the lower-right corner.
            /// </summary>
            public int Bottom;
        } ;

        #endregion

        #region Constants

        /// <summary>
        /// Rich edit messages are numbered as offsets from WM_USER.
        /// </summary>
        private const int WMUSER = 0x0400;

        /// <summary>
        /// EM_FORMATRANGE renders or measures a character range into a device context and returns
        /// the index of the first character that did not fit.
        /// </summary>
        private const int EMFORMATRANGE   = WMUSER + 57;
        private const int EMGETCHARFORMAT = WMUSER + 58;
        private const int EMSETCHARFORMAT = WMUSER + 68;

        private const int              SCFSELECTION      = 0x1;
        private const int              SCFWORD           = 0x2;
        private const int              SCFALL            = 0x4;
        private const uint             CFMBOLD           = 0x00000001;
        private const uint             CFMITALIC         = 0x00000002;
        private const uint             CFMUNDERLINE      = 0x00000004;
        private const uint             CFMSTRIKEOUT      = 0x00000008;
        private const uint             CFMPROTECTED      = 0x00000010;
        private const uint             CFMLINK           = 0x00000020;
        private const uint             CFMSIZE           = 0x80000000;
        private const uint             CFMCOLOR          = 0x40000000;
        private const uint             CFMFACE           = 0x20000000;
        private const uint             CFMOFFSET         = 0x10000000;
        private const uint             CFMCHARSET        = 0x08000000;
        private const uint             CFEBOLD           = 0x00000001;
        private const uint             CFEITALIC         = 0x00000002;
        private const uint             CFEUNDERLINE      = 0x00000004;
        private const uint             CFESTRIKEOUT      = 0x00000008;
        private const uint             CFEPROTECTED      = 0x00000010;
        private const uint             CFELINK           = 0x00000020;
        private const uint             CFEAUTOCOLOR      = 0x40000000;

        #region Methods

        /// <summary>
        ///     Sends the specified message to a window or windows.
        /// </summary>
        /// <param name="hwnd">
        ///     A <see cref="System.IntPtr" /> that contains the handle to the window whose window procedure is to receive the
        ///     message.
        /// </param>
        /// <param name="msg">The message to be sent.</param>
        /// <param name="wparam">Specifies additional message-specific information.</param>
        /// <param name="lparam">Specifies additional information to be passed to the window.</param>
        /// <returns>
        ///     The return value specifies the result of the message processing; it depends on the message sent.
        /// </returns>
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        #endregion

        #endregion Constants

        #region Variables

        /// <summary>
        /// Index of the first character still to print; it carries over from one PrintPage call to
        /// the next and is reset in BeginPrint.
        /// </summary>
        private int firstCharOnPage;

        private RichTextBox controlrichtextbox;

        #endregion

        #region Constructor

        /// <summary>
        ///     Creates a <see cref="RichTextBoxPrintHelper" /> instance for the specified
        ///     <paramref name="controlToPrint" />.
        /// </summary>
        /// <param name="controlToPrint">The control holding the contents to print.</param>
        public RichTextBoxPrintHelper(RichTextBox controlToPrint)
        {
            controlrichtextbox = controlToPrint;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Prints the specified <see cref="PrintDocument" />.
        /// </summary>
        /// <param name="printDocument">The <see cref="PrintDocument" /> instance.</param>
        public void PrintRtf(PrintDocument printDocument)
        {
            // Handlers are added for this call only and removed once printing finishes, so printing
            // through the same PrintDocument again does not run them twice per event.
            printDocument.BeginPrint += PrintDocument_BeginPrint;
            printDocument.EndPrint   += PrintDocument_EndPrint;
            printDocument.PrintPage  += PrintDocument_PrintPage;

            try
            {
                // Print runs BeginPrint, then PrintPage once per page while HasMorePages is true, then
                // EndPrint.
                printDocument.Print();
            }
            finally
            {
                printDocument.BeginPrint -= PrintDocument_BeginPrint;
                printDocument.EndPrint   -= PrintDocument_EndPrint;
                printDocument.PrintPage  -= PrintDocument_PrintPage;
            }
        }

        /// <summary>
        ///     Handles the BeginPrint event of the PrintDocument control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        ///     The <see cref="PrintEventArgs" /> instance containing the event data.
        /// </param>
        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            // Resetting here lets the same helper print the whole text again from the start.
            firstCharOnPage = 0;
        }

        /// <summary>
        ///     Handles the PrintPage event of the PrintDocument control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        ///     The <see cref="PrintPageEventArgs" /> instance containing the event data.
        /// </param>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Renders this page from firstCharOnPage to the end of the text and stores the
            // returned index as the start of the next page.
            firstCharOnPage = FormatRange(false, e, firstCharOnPage, controlrichtextbox.TextLength);
            // When the returned index is below TextLength, some text did not fit on this page and
            // another page is needed.
            if (firstCharOnPage < controlrichtextbox.TextLength)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        /// <summary>
        ///     Handles the EndPrint event of the PrintDocument control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        ///     The <see cref="PrintEventArgs" /> instance containing the event data.
        /// </param>
        private void PrintDocument_EndPrint(object sender, PrintEventArgs e)
        {
            // Sends EM_FORMATRANGE with a null lParam so the control frees the formatting data it
            // cached during printing.
            FormatRangeDone();
        }

        /// <summary>
        ///     Calculates the number of the first char on next page and prints the current
        ///     page.
        /// </summary>
        /// <param name="measureOnly">
        ///     <b>true</b> if you only want to calculate the number of the first character on
        ///     the next page.<br />
        ///     <b>false</b> if you want to calculate the number of the first character on the
        ///     next page and also want to print the current page.
        /// </param>
        /// <param name="e">
        ///     A <see cref="PrintPageEventArgs" /> that contains the event data.
        /// </param>
        /// <param name="charFrom">
        ///     A <see cref="System.Int32" /> specifing the index of the first character to
        ///     print on the current page.
        /// </param>
        /// <param name="charTo">
        ///     A <see cref="System.Int32" /> specifing the index of the last character to
        ///     print on the current page.
        /// </param>
        /// <returns>
        ///     An <see cref="System.Int32" /> specifing the index of the first character on the
        ///     next page.
        /// </returns>
        public int FormatRange(bool measureOnly, PrintPageEventArgs e, int charFrom, int charTo)
        {
            // Specify which characters to print
            var cr = new STRUCT_CHARRANGE
            {
                Min = charFrom,
                Max = charTo
            };

            // Specify the area inside page margins
            var rc = new STRUCT_RECT
            {
                Top    = HundredthInchToTwips(e.MarginBounds.Top),
                Bottom = HundredthInchToTwips(e.MarginBounds.Bottom),
                Left   = HundredthInchToTwips(e.MarginBounds.Left),
                Right  = HundredthInchToTwips(e.MarginBounds.Right)
            };

            // Specify the area for the whole page
            var rcPage = new STRUCT_RECT
            {
                Top    = HundredthInchToTwips(e.PageBounds.Top),
                Bottom = HundredthInchToTwips(e.PageBounds.Bottom),
                Left   = HundredthInchToTwips(e.PageBounds.Left),
                Right  = HundredthInchToTwips(e.PageBounds.Right)
            };

            // Get device context of output device
            var hdc = e.Graphics.GetHdc();

            // Fill in the FORMATRANGE struct
            var fr = new STRUCT_FORMATRANGE
            {
                Chrg      = cr,
                Hdc       = hdc,
                Hdctarget = hdc,
                Rc        = rc,
                Rectpage  = rcPage
            };

            // Non-Zero wParam means render, Zero means measure
            var wParam = measureOnly ? 0 : 1;

            // Allocate memory for the FORMATRANGE struct and
            // copy the contents of our struct to this memory
            var lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fr));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure to free.
            Marshal.StructureToPtr(fr, lParam, false);

            // Send the actual Win32 message
            var res = SendMessage(controlrichtextbox.Handle, EMFORMATRANGE, (IntPtr) wParam, lParam);

            // Free allocated memory
            Marshal.FreeCoTaskMem(lParam);

            // and release the device context
            e.Graphics.ReleaseHdc(hdc);

            // The result is the index of the first character that did not fit on the page.
            return (int) res;
        }

        /// <summary>
        ///     Converts the unit used by the .NET framework (1/100 inch) 
        ///     to the unit used by Win32 API calls (twips 1/1440 inch).
        /// </summary>
        /// <param name="n">
        ///     A value in 1/100 inch.
        /// </param>
        /// <returns>
        ///     A value in twips.
        /// </returns>
        private static int HundredthInchToTwips(int n)
        {
            // One hundredth of an inch equals 14.4 twips (1440 / 100). The cast truncates, so 100
            // becomes 1440 and 85 becomes 1224.
            return (int) (n * 14.4);
        }

        /// <summary>
        ///     Resets all frame formatting.
        /// </summary>
        public void FormatRangeDone()
        {
            // A null lParam tells the control to free its cached formatting information instead of
            // formatting a range.
            var lParam = new IntPtr(0);
            SendMessage(controlrichtextbox.Handle, EMFORMATRANGE, (IntPtr) 0, lParam);
        }

        #endregion
    }
}
