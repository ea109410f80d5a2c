/*
 * Wraps a native scope logger created from a source file, line, message type, scope name and
 * optional logger. Because the class is IDisposable, a using block calls Dispose at its end, which
 * calls release. Destroy also suppresses finalization.
 */
using System;

namespace PrivaNo.PaulBunyan
{
    public partial class PBScopeLogger : IDisposable
    {
        #region Declarations
        private unsafe CPBScopeLogger* m_pbScopeLogger;
        private unsafe void* m_scope;
        private unsafe void* m_file;
        #endregion
        #region PBScopeLogger() constructors
        public PBScopeLogger(string pwszFile, uint ulLine, PBMessageType msgType, string pwszScope, PBLogger plgr)
        {
            init(pwszFile, ulLine, msgType, pwszScope, plgr);
        }

        public PBScopeLogger(string pwszFile, uint ulLine, PBMessageType msgType, string pwszScope)
        {
            init(pwszFile, ulLine, msgType, pwszScope, null);
        }
        #endregion

        /// <summary>
        /// Unlike Destroy, this does not suppress finalization.
        /// </summary>
        public virtual void Dispose()
        {
            release();
        }

        public void Destroy()
        {
            GC.SuppressFinalize(this);
            release();
        }
    }
}
