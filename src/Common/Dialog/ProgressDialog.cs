/*
 * Runs a caller-supplied DoWork handler on a BackgroundWorker as soon as the dialog is shown. The
 * dialog closes itself when the handler finishes. It keeps the handler's e.Result in Result, or
 * logs the exception if the handler failed.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Common.Util.Log;

namespace Common.Dialog
{
    /// <summary>表示と同時に処理を実行し、終了時に閉じるダイアログ</summary>
    public class ProgressDialog : BaseDialog
    {
        protected BackgroundWorker m_worker = new BackgroundWorker();
        protected ProgressBar m_progress = new ProgressBar();

        public Button Cancel { get; protected set; }

        /// <summary>処理結果(DoWorkEventArgs.Result)</summary>
        public object Result { get; protected set; }

        public ProgressBarStyle ProgressBarStyle
        {
            get { return m_progress.Style; }
            set { m_progress.Style = value; }
        }

        public ProgressDialog(DoWorkEventHandler work)
        {
            ControlBox = false;
            AddContent(m_progress, DockStyle.Bottom);
            // DialogResult.None keeps this button from closing the dialog; it only asks the worker
            // to stop. The DoWork handler must check CancellationPending and return before the
            // dialog can close.
            Cancel = AddButton("キャンセル", DialogResult.None);
            Cancel.Click += (sender, e) => m_worker.CancelAsync();

            m_worker.WorkerSupportsCancellation = true;
            m_worker.DoWork += work;
            m_worker.RunWorkerCompleted += (sender, e) =>
            {
                if (e.Error != null)
                {
                    Logger.Log(e.Error);
                }
                else
                {
                    Result = e.Result;
                }
                Close();
            };
            // Starting on Shown means the worker runs only once the dialog is on screen. Its
            // completion handler runs back on the UI thread and can then close the dialog.
            Shown += (sender, e) => m_worker.RunWorkerAsync();
        }
    }
}
