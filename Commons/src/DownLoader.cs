/*
 * Downloads one HTTP resource to a local file on a BackgroundWorker thread and reports progress to
 * optional WinForms labels and a progress bar. StartDownload stores the URL and target path,
 * resets the bar, and starts the worker. BackgroundWorker1_DoWork then opens the response, creates
 * the file, copies 4096-byte chunks and raises DownloadingProgressChanged after each read.
 * ChangeTexts, which StartDownload attaches, turns those progress events into control updates
 * through the Set* helpers, and these marshal to the UI thread. The run ends by raising
 * DownloadCompleted, or DownloadCanceled for errors and cancellation, while the public flags and
 * errorNumber/errorText record the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

namespace Commons
{
    public class DownLoader
    {
        /// <summary>
        /// Progress handlers receive the total length, the bytes read so far, a percent and a
        /// speed, as filled in by BackgroundWorker1_DoWork.
        /// </summary>
        public delegate void DownloadingProgressChangedEventHandler(object sender, DownloadingProgressChangedEventArgs e);

        public delegate void DownloadCompletedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The completed and canceled events are raised on the worker thread, with the worker's
        /// sender and its DoWorkEventArgs as e, so handlers that touch controls must marshal to the
        /// UI thread themselves.
        /// </summary>
        public delegate void DownloadCanceledEventHandler(object sender, EventArgs e);

        /// <summary>
        /// StartDownload creates a new worker on each call. CancelDownload and the copy loop read
        /// from it, so StartDownload must run before CancelDownload.
        /// </summary>
        public BackgroundWorker backgroundWorker1;
        private string remoteFileName;
        private string whereToSave;
        /// <summary>
        /// Backing delegate for DownloadCompleted, null until a handler is attached. Invocations in
        /// DoWork sit inside try/catch, which also absorbs the NullReferenceException when no
        /// handler is attached.
        /// </summary>
        private DownloadCompletedEventHandler DownloadCompletedEvent;

        public event DownloadCompletedEventHandler DownloadCompleted
        {
            // Lock-free add: it builds the combined list from a snapshot, and CompareExchange
            // stores it only if no other thread changed the field in the meantime. Otherwise the
            // loop retries with the newer value.
            add
            {
                DownloadCompletedEventHandler handler2;
                DownloadCompletedEventHandler downloadCompletedEvent = this.DownloadCompletedEvent;
                do
                {
                    handler2 = downloadCompletedEvent;
                    DownloadCompletedEventHandler handler3 = (DownloadCompletedEventHandler)Delegate.Combine(handler2, value);
                    downloadCompletedEvent = Interlocked.CompareExchange<DownloadCompletedEventHandler>(ref this.DownloadCompletedEvent, handler3, handler2);
                }
                while (downloadCompletedEvent != handler2);
            }
            // Same retry pattern with Delegate.Remove. Removing a handler that is not in the list
            // leaves the list as it was.
            remove
            {
                DownloadCompletedEventHandler handler2;
                DownloadCompletedEventHandler downloadCompletedEvent = this.DownloadCompletedEvent;
                do
                {
                    handler2 = downloadCompletedEvent;
                    DownloadCompletedEventHandler handler3 = (DownloadCompletedEventHandler)Delegate.Remove(handler2, value);
                    downloadCompletedEvent = Interlocked.CompareExchange<DownloadCompletedEventHandler>(ref this.DownloadCompletedEvent, handler3, handler2);
                }
                while (downloadCompletedEvent != handler2);
            }
        }

        private DownloadingProgressChangedEventHandler DownloadingProgressChangedEvent;


        public event DownloadingProgressChangedEventHandler DownloadingProgressChanged
        {
            // Same lock-free compare-and-retry as the DownloadCompleted accessors.
            add
            {
                DownloadingProgressChangedEventHandler handler2;
                DownloadingProgressChangedEventHandler downloadingProgressChangedEvent = this.DownloadingProgressChangedEvent;
                do
                {
                    handler2 = downloadingProgressChangedEvent;
                    DownloadingProgressChangedEventHandler handler3 = (DownloadingProgressChangedEventHandler)Delegate.Combine(handler2, value);
                    downloadingProgressChangedEvent = Interlocked.CompareExchange<DownloadingProgressChangedEventHandler>(ref this.DownloadingProgressChangedEvent, handler3, handler2);
                }
                while (downloadingProgressChangedEvent != handler2);
            }
            // Same lock-free compare-and-retry removal as above.
            remove
            {
                DownloadingProgressChangedEventHandler handler2;
                DownloadingProgressChangedEventHandler downloadingProgressChangedEvent = this.DownloadingProgressChangedEvent;
                do
                {
                    handler2 = downloadingProgressChangedEvent;
                    DownloadingProgressChangedEventHandler handler3 = (DownloadingProgressChangedEventHandler)Delegate.Remove(handler2, value);
                    downloadingProgressChangedEvent = Interlocked.CompareExchange<DownloadingProgressChangedEventHandler>(ref this.DownloadingProgressChangedEvent, handler3, handler2);
                }
                while (downloadingProgressChangedEvent != handler2);
            }
        }


        /// <summary>
        /// Codes set by DoWork: 0 means none, 10 means the request or response failed, 30 means the
        /// target file could not be created, and 20 means a chunk read failed. A non-zero value at
        /// the end of the loop routes the outcome to DownloadCanceled.
        /// </summary>
        public int errorNumber = 0;
        public string errorText = "";
        public bool IsFinished = false;
        /// <summary>
        /// Starts true and becomes false only after a successful completion or a CancelDownload
        /// call, so a failed or still-running download reads as true.
        /// </summary>
        public bool HasError = true;
        public bool IsCanceled = false;
        public long FileSize = 0;
        /// <summary>
        /// Updated after each written chunk. FileSize holds the response ContentLength, set before
        /// any data is read.
        /// </summary>
        public long ReadedSize = 0;
        /// <summary>
        /// All of these controls are optional; a null one is skipped by StartDownload and
        /// ChangeTexts.
        /// </summary>
        public Label lblState = null;
        public Label lblSpeed = null;
        public Label lblFileSize = null;
        public Label lblSaveTo = null;
        public Label lblDownLoadFileName = null;
        public ProgressBar ProgressBar1 = null;

        private DownloadCanceledEventHandler DownloadCanceledEvent;

        public event DownloadCanceledEventHandler DownloadCanceled
        {
            // Same lock-free compare-and-retry as the other event accessors.
            add
            {
                DownloadCanceledEventHandler handler2;
                DownloadCanceledEventHandler downloadCanceledEvent = this.DownloadCanceledEvent;
                do
                {
                    handler2 = downloadCanceledEvent;
                    DownloadCanceledEventHandler handler3 = (DownloadCanceledEventHandler)Delegate.Combine(handler2, value);
                    downloadCanceledEvent = Interlocked.CompareExchange<DownloadCanceledEventHandler>(ref this.DownloadCanceledEvent, handler3, handler2);
                }
                while (downloadCanceledEvent != handler2);
            }
            // Same lock-free compare-and-retry removal.
            remove
            {
                DownloadCanceledEventHandler handler2;
                DownloadCanceledEventHandler downloadCanceledEvent = this.DownloadCanceledEvent;
                do
                {
                    handler2 = downloadCanceledEvent;
                    DownloadCanceledEventHandler handler3 = (DownloadCanceledEventHandler)Delegate.Remove(handler2, value);
                    downloadCanceledEvent = Interlocked.CompareExchange<DownloadCanceledEventHandler>(ref this.DownloadCanceledEvent, handler3, handler2);
                }
                while (downloadCanceledEvent != handler2);
            }
        }


        /// <summary>
        /// Resets only the error fields and leaves IsFinished, HasError and IsCanceled as they are.
        /// The bar gets a 0–100 scale because DoWork reports progress as a percent.
        /// </summary>
        public void StartDownload(string remoteFileName, string whereToSave)
        {
            this.errorNumber = 0;
            this.errorText = "";
            this.remoteFileName = remoteFileName;
            this.whereToSave = whereToSave;
            if (ProgressBar1 != null)
            {
                this.SetProgress((ProgressBar)this.ProgressBar1, 0);
                this.SetProgressMaximum((ProgressBar)this.ProgressBar1, 100);
            }
            if (this.lblSaveTo != null) this.SetText(this.lblSaveTo, "محل ذخيره : " + this.whereToSave);
            // DoWork reads the remoteFileName and whereToSave fields rather than arguments, so
            // both fields are assigned above before RunWorkerAsync starts the thread.
            this.backgroundWorker1 = new BackgroundWorker();
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.BackgroundWorker1_DoWork);
            // Progress travels through this class's own event instead of the worker's
            // ReportProgress. ChangeTexts therefore runs on the worker thread and depends on the
            // Set* helpers to reach the controls.
            this.DownloadingProgressChanged += new DownloadingProgressChangedEventHandler(ChangeTexts);
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. It connects, creates the file, copies chunks until end of
        /// stream, failure or cancellation, and then raises exactly one of the completion or cancel
        /// events, except when an early failure returns first.
        /// </summary>
        public void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            //Creating the request and getting the response.
            HttpWebResponse objWebResponse;
            HttpWebRequest objWebRequest;

            // A malformed URL, a connection failure or an HTTP error status all land in the catch
            // below as error 10.
            try
            {
                objWebRequest = (HttpWebRequest)WebRequest.Create(this.remoteFileName);
                objWebResponse = (HttpWebResponse)objWebRequest.GetResponse();
            }
            catch
            {
                this.IsFinished = true;
                this.errorNumber = 10;
                this.errorText = "خطا در برقراري ارتباط اوليه با سرور";
                try
                {
                    // Wrapped so that a missing subscriber or a throwing handler does not escape
                    // the worker thread.
                    this.DownloadCanceledEvent.Invoke(sender, e);
                }
                catch
                {
                }
                return;
            }

            //Updating the data in the Progress bar
            long lngFileSize = objWebResponse.ContentLength; //Size of the response (in bytes)
            this.FileSize = lngFileSize;
            try
            {
                DownloadingProgressChangedEventArgs e1 = new DownloadingProgressChangedEventArgs();
                e1.length = lngFileSize;
                e1.percent = 0;
                e1.position = 0;
                e1.speed = 0;
                // This first event carries speed 0 rather than the -1 sentinel, so ChangeTexts
                // briefly shows a 0 KB/s speed before the first chunk arrives.
                this.DownloadingProgressChangedEvent.Invoke(sender, e1);
            }
            catch
            {
            }


            //Now get the file in a stream
            FileStream objFilestream;

            try
            {
                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // openers out until the file is closed. Any failure here becomes error 30.
                objFilestream = new FileStream(this.whereToSave, FileMode.Create, FileAccess.Write, FileShare.None);
            }
            catch (Exception ex)
            {
                this.IsFinished = true;
                this.errorNumber = 30;
                this.errorText = "خطا در دسترسي به نوشتن بر روي ديسک\n" + ex.Message;
                try
                {
                    this.DownloadCanceledEvent.Invoke(sender, e);
                }
                catch
                {
                }
                return;
            }

            long iBytesProceesed = 0;
            Stopwatch timePassed = new Stopwatch();
            // -1 means no measurement yet. ChangeTexts shows a placeholder for it until five
            // chunks have been timed.
            double speed = -1;
            int bcount = 0;

            while (true)
            {
                // Cancellation is checked once per chunk, before the next read, so a stop request
                // takes effect after at most one more chunk.
                if (backgroundWorker1.CancellationPending)
                {
                    break;
                }
                timePassed.Start();
                byte[] btBuffer = new byte[4096];
                int iBytesRead = 0;

                try
                {
                    // Read may return fewer than 4096 bytes. Only iBytesRead bytes are used below.
                    iBytesRead = objWebResponse.GetResponseStream().Read(btBuffer, 0, 4096);
                }
                catch
                {
                    // A failed read leaves iBytesRead at 0. The loop then ends as if the stream
                    // had finished, and the path after the loop reports error 20 as a cancel.
                    this.errorNumber = 20;
                    this.errorText = "خطا در خواندن اطلاعات از سرور";
                }

                iBytesProceesed += iBytesRead;
                // Example: with a length of 10000, after 4096 bytes the result is 409600 / 10000 =
                // 40. When the length is 0, the percent is shown as 100.
                int iPercentProgress = lngFileSize != 0 ? (int)((iBytesProceesed * 100) / lngFileSize) : 100;

                try
                {
                    DownloadingProgressChangedEventArgs e1 = new DownloadingProgressChangedEventArgs();
                    e1.length = lngFileSize;
                    e1.percent = iPercentProgress;
                    e1.position = iBytesProceesed;
                    e1.speed = speed;
                    // Progress is raised before the zero check, so the last event, at end of
                    // stream, carries the final byte count.
                    this.DownloadingProgressChangedEvent.Invoke(sender, e1);
                }
                catch
                {
                }

                // Zero means end of stream, or a failed read as noted above.
                if (iBytesRead == 0)
                    break;

                objFilestream.Write(btBuffer, 0, iBytesRead);

                // The stopwatch accumulates the read, progress and write time of each chunk and is
                // only reset after five chunks.
                timePassed.Stop();
                bcount++;
                if (bcount >= 5)
                {
                    try
                    {
                        // 20480 is five 4096-byte buffers. The divisor uses whole seconds: 2500 ms
                        // gives 2500/1000 = 2 and a speed of 10240 bytes/s. Under 1000 ms the
                        // integer divisor is 0, so the long division throws and the catch sets
                        // speed to 0.
                        speed = 20480 / (timePassed.ElapsedMilliseconds / 1000);
                    }
                    catch
                    {
                        speed = 0;
                    }
                    timePassed.Reset();
                    bcount = 0;
                }
                
                this.ReadedSize = iBytesProceesed;
            }

            // Both streams are closed before the outcome is decided, so the cancel branch can
            // delete the file.
            objWebResponse.GetResponseStream().Close();
            objFilestream.Close();

            if (backgroundWorker1.CancellationPending)
            {
                // A cancelled download removes the partial file. IsFinished and IsCanceled were
                // already set by CancelDownload.
                File.Delete(whereToSave);
                this.DownloadCanceledEvent.Invoke(sender, e);
            }
            else if (this.errorNumber != 0)
            {
                this.IsFinished = true;
                try
                {
                    this.DownloadCanceledEvent.Invoke(sender, e);
                }
                catch
                {
                }
            }
            else
            {
                this.IsFinished = true;
                this.HasError = false;
                try
                {
                    this.DownloadCompletedEvent.Invoke(sender, e);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets the outcome flags at once, while the worker may still be writing its current chunk.
        /// backgroundWorker1 is only assigned by StartDownload.
        /// </summary>
        public void CancelDownload()
        {
            this.IsFinished = true;
            this.HasError = false;
            this.IsCanceled = true;
            this.backgroundWorker1.CancelAsync();
        }


        delegate void SetEnabledCallback(Control c, bool val);

        /// <summary>
        /// When called from another thread, the call re-enters itself through the parent's Invoke
        /// and runs again on the UI thread, where InvokeRequired is false and the property is set.
        /// </summary>
        public void SetEnabled(System.Windows.Forms.Control c, bool val)
        {
            if (c.InvokeRequired)
            {
                SetEnabledCallback d = new SetEnabledCallback(SetEnabled);
                c.Parent.Invoke(d, new object[] { c, val });
            }
            else
            {
                c.Enabled = val;
            }
        }


        delegate void SetCloseFormCallback(Form f);

        /// <summary>
        /// Marshals through the form itself rather than a parent, since a top-level form is its own
        /// UI owner.
        /// </summary>
        public void CloseForm(Form f)
        {
            if (f.InvokeRequired)
            {
                SetCloseFormCallback s = new SetCloseFormCallback(CloseForm);
                f.Invoke(s, new object[] { f });
            }
            else
            {
                f.Close();
            }
        }

        delegate void SetTextCallback(Label l, string val);

        /// <summary>
        /// Same UI-thread marshalling as SetEnabled, through the label's parent.
        /// </summary>
        public void SetText(Label l, string val)
        {
            if (l.InvokeRequired)
            {
                SetTextCallback s = new SetTextCallback(SetText);
                l.Parent.Invoke(s, new object[] { l, val });
            }
            else
            {
                l.Text = val;
            }
        }


        delegate void SetProgressCallback(ProgressBar p, int val);

        /// <summary>
        /// Marshals like SetText. The value must lie within the bar's range, which StartDownload
        /// sets to 0–100.
        /// </summary>
        public void SetProgress(ProgressBar p, int val)
        {
            if (p.InvokeRequired)
            {
                SetProgressCallback s = new SetProgressCallback(SetProgress);
                p.Parent.Invoke(s, new object[] { p, val });
            }
            else
            {
                p.Value = val;
            }
        }


        delegate void SetProgressMaximumCallback(ProgressBar p, int val);

        /// <summary>
        /// Same parent-Invoke marshalling as SetProgress.
        /// </summary>
        public void SetProgressMaximum(ProgressBar p, int val)
        {
            if (p.InvokeRequired)
            {
                SetProgressMaximumCallback s = new SetProgressMaximumCallback(SetProgressMaximum);
                p.Parent.Invoke(s, new object[] { p, val });
            }
            else
            {
                p.Maximum = val;
            }
        }


        delegate void SetVisibleCallback(Control c, bool val);

        /// <summary>
        /// Same parent-Invoke marshalling as SetEnabled.
        /// </summary>
        public void SetVisible(System.Windows.Forms.Control c, bool val)
        {
            if (c.InvokeRequired)
            {
                SetVisibleCallback d = new SetVisibleCallback(SetVisible);
                c.Parent.Invoke(d, new object[] { c, val });
            }
            else
            {
                c.Visible = val;
            }
        }

        /// <summary>
        /// Progress handler attached by StartDownload. It formats sizes in KB and the speed in
        /// KB/s, and moves the bar to e.percent.
        /// </summary>
        private void ChangeTexts(object sender, DownloadingProgressChangedEventArgs e)
        {
            if (lblFileSize != null)
                this.SetText(this.lblFileSize, "اندازه فايل :" + Math.Round((decimal)(e.length / 1024), 2) + " KB");
            if (lblDownLoadFileName != null)
                this.SetText(this.lblDownLoadFileName, "در حال دريافت :" + this.whereToSave);
            if (lblState != null)
                this.SetText(this.lblState, "دريافت :" + Math.Round((decimal)(e.position / 1024), 2) + " KB  از " + Math.Round((decimal)(e.length / 1024), 2) + "KB  [" + e.percent + "%]");
            if (lblSpeed != null)
            {
                // A speed of 10240 bytes/s is a double, so 10240/1024 shows as 10 KB/s.
                if (e.speed == -1) this.SetText(this.lblSpeed, "سرعت : در حال محاسبه...");
                else this.SetText(this.lblSpeed, "سرعت : " + Math.Round(e.speed / 1024, 2) + " KB/s");
            }

            if (this.ProgressBar1 != null)
            {
                this.SetProgress(this.ProgressBar1, e.percent);
            }
        }
    }
}
