// Stand-in for the native Paul Bunyan C/C++ API (Module1, the CPB*/tagPB_* structs) and its
// message server, which can't be had here. It keeps the objects in native memory as the callers
// read them, applies defaults, enable flags and exclude masks, and writes each delivered message
// to standard output as "<type> [<component>/<context>] <file>(<line>): <text>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace PrivaNo.PaulBunyan
{
    public unsafe struct tagPB_COMPONENT
    {
        public fixed char pwszName[64];
        public fixed char pwszMessageKey[64];
        public int blEnable;
        public uint ulExclude;
    }

    public unsafe struct CPBComponent
    {
        public fixed char pwszName[64];
        public fixed char pwszMessageKey[64];
        public int blEnable;
        public uint ulExclude;
    }

    public unsafe struct tagPB_CONTEXT
    {
        public fixed char pwszName[64];
        public int blEnable;
        public uint ulExclude;
    }

    public unsafe struct CPBContext
    {
        public fixed char pwszName[64];
        public int blEnable;
        public uint ulExclude;
    }

    public unsafe struct CPBLogger
    {
        public CPBComponent* pComponent;
        public CPBContext* pContext;
        public int blEnable;
        public uint ulExclude;
    }

    public unsafe struct CPBScopeLogger
    {
        public CPBLogger* pLogger;
        public uint msgType;
        public char* pwszFile;
        public uint ulLine;
        public char* pwszScope;
    }

    internal static unsafe class Module1
    {
        private static readonly object s_lock = new object();
        private static bool s_initialized;
        private static CPBComponent* s_component;
        private static CPBContext* s_context;
        private static readonly Dictionary<int, IntPtr> s_threadComponents = new Dictionary<int, IntPtr>();
        private static readonly Dictionary<int, IntPtr> s_threadContexts = new Dictionary<int, IntPtr>();

        public static int __crt_dll_initialize()
        {
            s_initialized = true;
            return 1;
        }

        public static int __crt_dll_terminate()
        {
            Console.Out.Flush();
            bool wasInitialized = s_initialized;
            s_initialized = false;
            return wasInitialized ? 1 : 0;
        }

        public static CPBComponent* PBCreateComponent(string pwszName, string pwszMessageKey, int blEnable, uint ulExclude)
        {
            CPBComponent* pcp = (CPBComponent*)NativeMemory.AllocZeroed((nuint)sizeof(CPBComponent));
            Copy(pcp->pwszName, pwszName);
            Copy(pcp->pwszMessageKey, pwszMessageKey);
            pcp->blEnable = blEnable;
            pcp->ulExclude = ulExclude;
            return pcp;
        }

        public static CPBContext* PBCreateContext(string pwszName, int blEnable, uint ulExclude)
        {
            CPBContext* pcx = (CPBContext*)NativeMemory.AllocZeroed((nuint)sizeof(CPBContext));
            Copy(pcx->pwszName, pwszName);
            pcx->blEnable = blEnable;
            pcx->ulExclude = ulExclude;
            return pcx;
        }

        public static CPBLogger* PBCreateLogger(CPBComponent* pcp, CPBContext* pcx, int blEnable, uint ulExclude)
        {
            CPBLogger* plgr = (CPBLogger*)NativeMemory.AllocZeroed((nuint)sizeof(CPBLogger));
            plgr->pComponent = pcp;
            plgr->pContext = pcx;
            plgr->blEnable = blEnable;
            plgr->ulExclude = ulExclude;
            return plgr;
        }

        public static CPBScopeLogger* PBCreateScopeLogger(char* pwszFile, uint ulLine, uint msgType, char* pwszScope, CPBLogger* plgr)
        {
            CPBScopeLogger* psl = (CPBScopeLogger*)NativeMemory.AllocZeroed((nuint)sizeof(CPBScopeLogger));
            psl->pLogger = plgr;
            psl->msgType = msgType;
            psl->pwszFile = pwszFile;
            psl->ulLine = ulLine;
            psl->pwszScope = pwszScope;
            PBLog(plgr, msgType, new string(pwszFile), ulLine, "Entering " + new string(pwszScope));
            return psl;
        }

        public static void PBFreeComponent(CPBComponent* pcp)
        {
            if (pcp == null)
                return;
            lock (s_lock)
            {
                if (s_component == pcp)
                    s_component = null;
                Forget(s_threadComponents, (IntPtr)pcp);
            }
            NativeMemory.Free(pcp);
        }

        public static void PBFreeContext(CPBContext* pcx)
        {
            if (pcx == null)
                return;
            lock (s_lock)
            {
                if (s_context == pcx)
                    s_context = null;
                Forget(s_threadContexts, (IntPtr)pcx);
            }
            NativeMemory.Free(pcx);
        }

        public static void PBFreeLogger(CPBLogger* plgr)
        {
            NativeMemory.Free(plgr);
        }

        public static void PBFreeScopeLogger(CPBScopeLogger* psl)
        {
            PBLog(psl->pLogger, psl->msgType, new string(psl->pwszFile), psl->ulLine, "Leaving " + new string(psl->pwszScope));
            NativeMemory.Free(psl);
        }

        public static uint PBSetComponentExclude(CPBComponent* pcp, uint ulExclude)
        {
            return Swap(ref pcp->ulExclude, ulExclude);
        }

        public static int PBEnableComponent(CPBComponent* pcp, int blEnable)
        {
            return Swap(ref pcp->blEnable, blEnable);
        }

        public static uint PBSetContextExclude(CPBContext* pcx, uint ulExclude)
        {
            return Swap(ref pcx->ulExclude, ulExclude);
        }

        public static int PBEnableContext(CPBContext* pcx, int blEnable)
        {
            return Swap(ref pcx->blEnable, blEnable);
        }

        public static uint PBSetLoggerExclude(CPBLogger* plgr, uint ulExclude)
        {
            return Swap(ref plgr->ulExclude, ulExclude);
        }

        public static int PBEnableLogger(CPBLogger* plgr, int blEnable)
        {
            return Swap(ref plgr->blEnable, blEnable);
        }

        public static void PBSetDefaultComponent(tagPB_COMPONENT* pcp, int iOption)
        {
            lock (s_lock)
            {
                if (iOption == (int)PBOption.ThreadDefault)
                    s_threadComponents[Environment.CurrentManagedThreadId] = (IntPtr)pcp;
                else if (iOption == (int)PBOption.ModuleDefault)
                    s_component = (CPBComponent*)pcp;
            }
        }

        public static void PBSetDefaultContext(tagPB_CONTEXT* pcx, int iOption)
        {
            lock (s_lock)
            {
                if (iOption == (int)PBOption.ThreadDefault)
                    s_threadContexts[Environment.CurrentManagedThreadId] = (IntPtr)pcx;
                else if (iOption == (int)PBOption.ModuleDefault)
                    s_context = (CPBContext*)pcx;
            }
        }

        // The message server's part: picks the component and context, filters, and writes the line.
        public static void PBLog(CPBLogger* plgr, uint msgType, string pwszFile, uint ulLine, string pwszText)
        {
            CPBComponent* pcp;
            CPBContext* pcx;
            lock (s_lock)
            {
                pcp = plgr != null && plgr->pComponent != null ? plgr->pComponent : (CPBComponent*)ThreadOr(s_threadComponents, (IntPtr)s_component);
                pcx = plgr != null && plgr->pContext != null ? plgr->pContext : (CPBContext*)ThreadOr(s_threadContexts, (IntPtr)s_context);
                if (plgr != null && (plgr->blEnable == 0 || (plgr->ulExclude & msgType) != 0))
                    return;
                if (pcp != null && (pcp->blEnable == 0 || (pcp->ulExclude & msgType) != 0))
                    return;
                if (pcx != null && (pcx->blEnable == 0 || (pcx->ulExclude & msgType) != 0))
                    return;
                string pwszComponent = pcp == null ? "" : new string(pcp->pwszName);
                string pwszContext = pcx == null ? "" : new string(pcx->pwszName);
                Console.WriteLine("{0} [{1}/{2}] {3}({4}): {5}", (PBMessageType)msgType, pwszComponent, pwszContext, Path.GetFileName(pwszFile), ulLine, pwszText);
            }
        }

        private static IntPtr ThreadOr(Dictionary<int, IntPtr> threadDefaults, IntPtr moduleDefault)
        {
            IntPtr p;
            return threadDefaults.TryGetValue(Environment.CurrentManagedThreadId, out p) && p != IntPtr.Zero ? p : moduleDefault;
        }

        private static void Forget(Dictionary<int, IntPtr> threadDefaults, IntPtr p)
        {
            foreach (int iThread in new List<int>(threadDefaults.Keys))
                if (threadDefaults[iThread] == p)
                    threadDefaults.Remove(iThread);
        }

        private static T Swap<T>(ref T field, T value)
        {
            T previous = field;
            field = value;
            return previous;
        }

        private static void Copy(char* pwszTarget, string pwszSource)
        {
            int iLength = pwszSource == null ? 0 : Math.Min(pwszSource.Length, 63);
            for (int i = 0; i < iLength; i++)
                pwszTarget[i] = pwszSource[i];
            pwszTarget[iLength] = '\0';
        }
    }
}
