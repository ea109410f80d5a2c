/*
 * Disposable wrapper around a native CPBScopeLogger built from a file, a line, a message type, a
 * scope name and an optional logger, which is null when omitted.
 */
using System;

namespace PrivaNo.PaulBunyan {
    public partial class PBScopeLogger : IDisposable
    {
        private unsafe CPBScopeLogger* m_pbScopeLogger;
        private unsafe void* m_scope;
        private unsafe void* m_file;

        public PBScopeLogger(string pwszFile, uint ulLine, PBMessageType msgType, string pwszScope, PBLogger plgr)
        {
            init(pwszFile, ulLine, msgType, pwszScope, plgr);
        }

        public PBScopeLogger(string pwszFile, uint ulLine, PBMessageType msgType, string pwszScope)
        {
            init(pwszFile, ulLine, msgType, pwszScope, null);
        }

        public virtual void Dispose()
        {
            // Unlike Destroy, this does not suppress finalization before releasing.
            release();
        }

        public static unsafe implicit operator CPBScopeLogger*(PBScopeLogger val)
        {
            // Exposes the native pointer so a scope logger can be handed to native calls directly.
            return val.m_pbScopeLogger;
        }

        public void Destroy()
        {
            System.GC.SuppressFinalize(this);
            release();
        }
    }
}
