/*
 * Carries an authentication result to event handlers: whether it succeeded, and a reason from
 * Comment, whose only value is VALIDATED_HW; both are set at construction and have no setter.
 */
using System;

namespace USBBase
{
    /// <summary>
    /// Why an authentication event was raised.
    /// </summary>
    public enum Comment
    {
        VALIDATED_HW
    }

    public class AuthEventArgs : EventArgs
    {
        private bool authenticated;
        private Comment comment;

        public AuthEventArgs(bool pauthenticated, Comment pcomment)
        {
            this.authenticated = pauthenticated;
            this.comment = pcomment;
        }

        public bool Authenticated
        {
            get { return this.authenticated; }
        }

        public Comment Comment
        {
            get { return this.comment; }
        }
    }
}
