/*
 * Gives each asynchronous operation of the SOAP proxy its own completion argument type. All of
 * them share one base, which keeps the raw result array next to the error, cancel flag and caller
 * state held by AsyncCompletedEventArgs. Each subclass adds only a name and an internal
 * constructor that passes its four arguments straight on, so a handler can tell operations apart
 * by argument type while reading the same Result. The constructors are internal, so only this
 * assembly can create these objects; handlers only read Result or the inherited Error and
 * Cancelled.
 */
using System;
using System.ComponentModel;

namespace Lib.Ticari1EIrsaliye
{
    /// <summary>
    /// Result carrier of the Ticari1 SOAP proxy's async calls (wsdl.exe shape): Result is the call's
    /// first return value and throws the call's exception, or on cancel, when read.
    /// </summary>
    public class Ticari1CompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// The operation's return values exactly as handed to the constructor; the reference is
        /// stored without copying, and only the first element is ever exposed.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Error, cancellation and user state go to the base unchanged; each subclass below
        /// forwards all four arguments here.
        /// </summary>
        internal Ticari1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Read-only, and typed as object: the handler casts it to the operation's return type.
        /// </summary>
        public object Result
        {
            get
            {
                // Throws a TargetInvocationException wrapping Error, or an
                // InvalidOperationException when the call was cancelled; handlers that check Error
                // and Cancelled first never reach it.
                this.RaiseExceptionIfNecessary();
                // Only index 0 is read. An empty array throws IndexOutOfRangeException here, and a
                // null one throws NullReferenceException.
                return this.results[0];
            }
        }
    }

    /// <summary>
    /// The types from here on differ only in name; each one lets its operation's Completed event
    /// carry a distinct argument type over the shared Result logic.
    /// </summary>
    public class checkServiceCompletedEventArgs : Ticari1CompletedEventArgs { internal checkServiceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getCustInvTypeCompletedEventArgs : Ticari1CompletedEventArgs { internal getCustInvTypeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getDespStatusCompletedEventArgs : Ticari1CompletedEventArgs { internal getDespStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getDespatchPDFCompletedEventArgs : Ticari1CompletedEventArgs { internal getDespatchPDFCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getEdocInfoCompletedEventArgs : Ticari1CompletedEventArgs { internal getEdocInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getForexCancelCompletedEventArgs : Ticari1CompletedEventArgs { internal getForexCancelCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getForexHtmlCompletedEventArgs : Ticari1CompletedEventArgs { internal getForexHtmlCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getForexInfoByUUIDCompletedEventArgs : Ticari1CompletedEventArgs { internal getForexInfoByUUIDCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getForexInfoListCompletedEventArgs : Ticari1CompletedEventArgs { internal getForexInfoListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getForexPDFCompletedEventArgs : Ticari1CompletedEventArgs { internal getForexPDFCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getForexStatusCompletedEventArgs : Ticari1CompletedEventArgs { internal getForexStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getForexXMLCompletedEventArgs : Ticari1CompletedEventArgs { internal getForexXMLCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getInvApproveCompletedEventArgs : Ticari1CompletedEventArgs { internal getInvApproveCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getInvBasicInfoCompletedEventArgs : Ticari1CompletedEventArgs { internal getInvBasicInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getInvCancelCompletedEventArgs : Ticari1CompletedEventArgs { internal getInvCancelCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getInvInfoByUUIDCompletedEventArgs : Ticari1CompletedEventArgs { internal getInvInfoByUUIDCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getInvListCompletedEventArgs : Ticari1CompletedEventArgs { internal getInvListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getInvPDFCompletedEventArgs : Ticari1CompletedEventArgs { internal getInvPDFCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getInvStatusCompletedEventArgs : Ticari1CompletedEventArgs { internal getInvStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    public class getInvXMLCollCompletedEventArgs : Ticari1CompletedEventArgs { internal getInvXMLCollCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }

    /// <summary>
    /// A new operation follows the same one-line pattern: derive from Ticari1CompletedEventArgs and
    /// pass all four constructor arguments on unchanged.
    /// </summary>
    public class getInvXMLCompletedEventArgs : Ticari1CompletedEventArgs { internal getInvXMLCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
}
