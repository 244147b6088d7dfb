/*
 * Defines, for three asynchronous portal operations, the delegate a completion handler must match
 * and the AsyncCompletedEventArgs subclass passed to it. Each arguments object keeps the raw
 * response parts given to its constructor, together with the error, the cancellation flag and the
 * user state. It unpacks the first part only when Result is read. The two upload operations yield
 * an int, and the student list yields a string array.
 */
using System.ComponentModel;
using System.Diagnostics;

// Completion delegates and event arguments of the portal proxy's Async operations
// (the proxy class itself is in Accounting.cs).
namespace ZalroNex.PortalReference {

    /// <remarks/>
    public delegate void UploadStudentsBillCompletedEventHandler(object sender, UploadStudentsBillCompletedEventArgs e);

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadStudentsBillCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        /// <summary>
        /// Raw response parts as received; only element 0 is ever read.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly can create these arguments; the base class
        /// stores the exception, the cancelled flag and userState.
        /// </summary>
        internal UploadStudentsBillCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public int Result {
            get {
                // Reading Result after a failed call throws here, as a TargetInvocationException
                // wrapping the stored error. After a cancelled call it throws an
                // InvalidOperationException. Check Error and Cancelled before reading Result.
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void UploadStudentsChequesCompletedEventHandler(object sender, UploadStudentsChequesCompletedEventArgs e);

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadStudentsChequesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal UploadStudentsChequesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Same unpacking as for the bill upload: the boxed int at index 0.
                return ((int)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void getStudentsListCompletedEventHandler(object sender, getStudentsListCompletedEventArgs e);

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getStudentsListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal getStudentsListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Every read returns the same array object, so a change one handler makes to it is
                // seen by any other handler that reads Result.
                return ((string[])(this.results[0]));
            }
        }
    }
}
