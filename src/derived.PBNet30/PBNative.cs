/*
 * Ties each managed wrapper to a native object from Module1: init creates the native object and
 * keeps its pointer, release frees it and clears the pointer, and the finalizer calls release.
 * Implicit conversions hand those pointers to Module1 calls, which is how PBCreateLogger receives
 * its component and context. Components and contexts may also register themselves as a thread or
 * module default.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Runtime.InteropServices;

namespace PrivaNo.PaulBunyan
{
    public partial class PBComponent
    {
        ~PBComponent()
        {
            release();
        }

        private unsafe void init(string pwszName, string pwszMessageKey, bool blEnable, uint ulExclude, PBOption pbOption)
        {
            m_pbComponent = Module1.PBCreateComponent(pwszName, pwszMessageKey, blEnable ? 1 : 0, ulExclude);
            // NoDefault leaves the current defaults untouched; any other option goes to
            // SetDefaultComponent as an int, along with this wrapper.
            if (pbOption != PBOption.NoDefault)
            {
                PBUtil.SetDefaultComponent(this, (int)pbOption);
            }
        }

        private void init(string ulNameStringId, ResourceManager hModule, string pwszMessageKey, bool blEnable, uint ulExclude, PBOption pbOption)
        {
            // The name is whatever GetString returns for that key in the resolved ResourceManager.
            init(PBUtil.ResolveResourceManager(hModule).GetString(ulNameStringId), pwszMessageKey, blEnable, ulExclude, pbOption);
        }

        private unsafe void release()
        {
            Module1.PBFreeComponent(m_pbComponent);
            m_pbComponent = null;
        }

        public static unsafe implicit operator CPBComponent*(PBComponent val)
        {
            return val == null ? null : val.m_pbComponent;
        }
    }

    public partial class PBContext
    {
        ~PBContext()
        {
            release();
        }

        private unsafe void init(string pwszName, bool blEnable, uint ulExclude, PBOption pbOption)
        {
            m_pbContext = Module1.PBCreateContext(pwszName, blEnable ? 1 : 0, ulExclude);
            if (pbOption != PBOption.NoDefault)
            {
                PBUtil.SetDefaultContext(this, (int)pbOption);
            }
        }

        private void init(string ulNameStringId, ResourceManager hModule, bool blEnable, uint ulExclude, PBOption pbOption)
        {
            init(PBUtil.ResolveResourceManager(hModule).GetString(ulNameStringId), blEnable, ulExclude, pbOption);
        }

        private unsafe void release()
        {
            Module1.PBFreeContext(m_pbContext);
            m_pbContext = null;
        }

        public static unsafe implicit operator CPBContext*(PBContext val)
        {
            return val == null ? null : val.m_pbContext;
        }
    }

    public partial class PBLogger
    {
        #region Declarations
        /// <summary>
        /// Holding the wrappers keeps them reachable as long as this logger is, so their finalizers
        /// cannot free the native objects handed to PBCreateLogger.
        /// </summary>
        private PBComponent m_pcp;
        private PBContext m_pcx;
        #endregion

        ~PBLogger()
        {
            release();
        }

        private unsafe void init(PBComponent pcp, PBContext pcx, bool blEnable, uint ulExclude)
        {
            m_pcp = pcp;
            m_pcx = pcx;
            m_pbLogger = Module1.PBCreateLogger(pcp, pcx, blEnable ? 1 : 0, ulExclude);
        }

        private unsafe void release()
        {
            Module1.PBFreeLogger(m_pbLogger);
            m_pbLogger = null;
        }

        public static unsafe implicit operator CPBLogger*(PBLogger val)
        {
            return val == null ? null : val.m_pbLogger;
        }
    }

    public partial class PBScopeLogger
    {
        #region Declarations
        private PBLogger m_plgr;
        #endregion

        ~PBScopeLogger()
        {
            release();
        }

        private unsafe void init(string pwszFile, uint ulLine, PBMessageType msgType, string pwszScope, PBLogger plgr)
        {
            m_plgr = plgr;
            // The file and scope names are copied into unmanaged UTF-16 buffers, so the native
            // side gets char pointers whose address stays fixed until release frees them.
            m_file = (void*)Marshal.StringToHGlobalUni(pwszFile);
            m_scope = (void*)Marshal.StringToHGlobalUni(pwszScope);
            m_pbScopeLogger = Module1.PBCreateScopeLogger((char*)m_file, ulLine, (uint)msgType, (char*)m_scope, plgr);
        }

        private unsafe void release()
        {
            // A second release returns here, so the native scope logger and both buffers are freed
            // only once.
            if (m_pbScopeLogger == null)
            {
                return;
            }
            // The native scope logger is freed before the buffers it points to, so it never holds
            // pointers to freed strings.
            Module1.PBFreeScopeLogger(m_pbScopeLogger);
            m_pbScopeLogger = null;
            Marshal.FreeHGlobal((IntPtr)m_file);
            Marshal.FreeHGlobal((IntPtr)m_scope);
        }
    }

    public partial class PBUtil
    {
        public static unsafe void Log(StackFrame frame, PBMessageType msgType, string fmtString, params object[] args)
        {
            // A null logger leaves the component and context to the defaults, while the file and
            // line come from the given frame. A malformed format string makes String.Format throw
            // FormatException.
            Module1.PBLog(null, (uint)msgType, frame.GetFileName(), (uint)frame.GetFileLineNumber(), String.Format(fmtString, args));
        }
    }
}
