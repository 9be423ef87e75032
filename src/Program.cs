using System;
using System.Globalization;
using System.Windows.Forms;

namespace SplitTool
{
    internal static class Program
    {
        // ---------------------------
        // Product info
        // ---------------------------
        /// <summary>Matches <see cref="GetEditionCaption"/>.</summary>
        private const string ProductTitle = "Bellano Split PST Pro";
        private const string ProductVersion = "7.0";

        public static string outputDirectory = "";
        public static string MESS = "PST files were created in the selected folder.";

        // Edition
        public static bool isDemo = true;

        // Inputlength
        public static long inputLength = 0;

        /// <summary>
        /// Counted per split run; DemoBeginSplitRun resets the count.
        /// </summary>
        public const int DemoMaxItemsPerRun = 10;

        /// <summary>Items copied to a PST output this session (be aware: also see <see cref="DemoItemsExported"/>).</summary>
        public static int DemoItemsCopiedThisRun;

        /// <summary>True after Trial-Version cap reached, so the modal is only shown once while the split keeps running.</summary>
        public static bool DemoExportCapDialogShownThisRun;

        /// <summary>Alias of <see cref="DemoItemsCopiedThisRun"/>.</summary>
        public static int DemoItemsExported
        {
            get { return DemoItemsCopiedThisRun; }
        }

        /// <summary>
        /// Call once at the start of each split, before any item is copied, so the cap and the
        /// one-time notice apply per run.
        /// </summary>
        public static void DemoBeginSplitRun()
        {
            DemoItemsCopiedThisRun = 0;
            DemoExportCapDialogShownThisRun = false;
        }

        private static void ShowDemoCapDialogCore(IWin32Window owner, string msg)
        {
            try
            {
                IWin32Window hwnd = owner;
                // Falls back to the first open form as owner; with none, an unowned box is shown.
                // Exceptions are swallowed so the notice never interrupts the split.
                if (hwnd == null && Application.OpenForms.Count > 0)
                {
                    hwnd = Application.OpenForms[0];
                }

                if (hwnd != null)
                {
                    MessageBox.Show(hwnd, msg, "Trial limit reached", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(msg, "Trial limit reached", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
            }
        }

        /// <summary>Trial only: shows the PST cap notice once per split run (dialog is marshalled to the UI thread when possible).</summary>
        public static void NotifyDemoExportCapReached(IWin32Window owner = null)
        {
            // The flag is set before the dialog shows, so a call arriving while it is pending
            // returns early.
            if (!isDemo || DemoExportCapDialogShownThisRun) return;
            DemoExportCapDialogShownThisRun = true;

            string msg = string.Format(
                CultureInfo.InvariantCulture,
                "You have reached the trial export limit ({0} items saved to PST)." + Environment.NewLine +
                Environment.NewLine +
                "The tool continues scanning your file so counts and the report reflect the full split preview." + Environment.NewLine +
                Environment.NewLine +
                "Upgrade to the full version to export your complete PST.",
                DemoMaxItemsPerRun);

            try
            {
                Form f = owner as Form;
                if (f == null && Application.OpenForms.Count > 0)
                {
                    f = Application.OpenForms[0];
                }

                // From a worker thread the dialog is posted with BeginInvoke and the caller
                // continues without waiting; if posting throws, the catch shows it on the current
                // thread.
                if (f != null && f.InvokeRequired)
                {
                    f.BeginInvoke(new MethodInvoker(() =>
                    {
                        ShowDemoCapDialogCore(owner, msg);
                    }));
                }
                else
                {
                    ShowDemoCapDialogCore(owner, msg);
                }
            }
            catch
            {
                ShowDemoCapDialogCore(owner, msg);
            }
        }

        /// <summary>Demo-only: true when further copies must be skipped (cap reached).</summary>
        public static bool DemoSplitCapReached()
        {
            // Always false in the full edition.
            return isDemo && DemoItemsCopiedThisRun >= DemoMaxItemsPerRun;
        }

        /// <summary>Call only when an item copy succeeds in demo (increments exported-items counter for trial logic).</summary>
        public static void DemoRegisterSuccessfulItemCopy()
        {
            if (!isDemo) return;
            // The counter saturates at the cap, so it never exceeds DemoMaxItemsPerRun.
            if (DemoItemsCopiedThisRun < DemoMaxItemsPerRun) DemoItemsCopiedThisRun++;
        }


        /// <summary>Short trial notice line (demo only).</summary>
        public static string DemoTrialBannerLine()
        {
            if (!isDemo) return string.Empty;
            return string.Format(
                CultureInfo.InvariantCulture,
                "Trial Mode: Full mailbox analyzed. Only first {0} items exported.",
                DemoMaxItemsPerRun);
        }

        /// <summary>Appends the trial notice to a message (demo only).</summary>
        public static string AppendDemoNotice(string message)
        {
            // Empty messages get no notice; null comes back as an empty string.
            if (string.IsNullOrEmpty(message) || !isDemo) return message ?? string.Empty;

            string notice = DemoTrialBannerLine();
            if (string.IsNullOrEmpty(notice)) return message;

            // Example: "Done. " becomes "Done.", a blank line, then the trial line.
            return message.TrimEnd() + Environment.NewLine + Environment.NewLine + notice;
        }

        /// <summary>Brand caption: Trial or Full Version (internal edition flag only — no registration UI).</summary>
        public static string GetEditionCaption()
        {
            string ed = isDemo ? "Trial" : "Full";
            return ProductTitle + " - " + ed + " Version " + ProductVersion;
        }

        /// <summary>Sets main window caption to Trial or Full Version (see <see cref="GetEditionCaption"/>).</summary>
        public static void ApplyEditionToFormTitle(Form form, string baseTitle = null)
        {
            if (form == null) return;
            form.Text = GetEditionCaption();
        }


        // ---------------------------
        // Main
        // ---------------------------
        [STAThread]
        private static void Main()
        {
            // Both calls must run before the first window is created;
            // SetCompatibleTextRenderingDefault throws afterwards.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new MainForm());
        }
    }
}
