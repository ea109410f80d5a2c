/*
 * Managed wrapper around a native CPBContext, built like PBComponent but with no message key.
 * Every constructor forwards to an init overload, with enabled true, exclude 0 and
 * PBOption.ModuleDefault filling omitted arguments. The exclude and enable calls pass the native
 * pointer to Module1.
 */
using System;
using System.Resources;

namespace PrivaNo.PaulBunyan {
    public partial class PBContext
    {
        private unsafe CPBContext* m_pbContext;

        public unsafe PBContext(PBContext pcx, PBOption pbOption)
        {
            // Copies the name, enable flag and exclude mask out of another context's native
            // object, so pcx must still hold a live one.
            CPBContext* cx = pcx.m_pbContext;
            init(new string(cx->pwszName), cx->blEnable != 0, cx->ulExclude, pbOption) ;
        }

        public unsafe PBContext(PBContext pcx)
        {
            CPBContext* cx = pcx.m_pbContext;
            init(new string(cx->pwszName), cx->blEnable != 0, cx->ulExclude, PBOption.ModuleDefault) ;
        }

        /// <summary>
        /// Takes the name as a string id plus a ResourceManager; the shorter overloads default
        /// exclude to 0 and enable to true.
        /// </summary>
        public PBContext(string ulNameStringId, ResourceManager hModule, bool blEnable, uint ulExclude, PBOption pbOption)
        {
            init(ulNameStringId, hModule, blEnable, ulExclude, pbOption);
        }

        public PBContext(string ulNameStringId, ResourceManager hModule, bool blEnable, uint ulExclude)
        {
            init(ulNameStringId, hModule, blEnable, ulExclude, PBOption.ModuleDefault);
        }

        public PBContext(string ulNameStringId, ResourceManager hModule, bool blEnable)
        {
            init(ulNameStringId, hModule, blEnable, 0, PBOption.ModuleDefault);
        }

        public PBContext(string ulNameStringId, ResourceManager hModule)
        {
            init(ulNameStringId, hModule, true, 0, PBOption.ModuleDefault);
        }

        public PBContext(string pwszName, bool blEnable, uint ulExclude, PBOption pbOption)
        {
            init(pwszName, blEnable, ulExclude, pbOption);
        }

        public PBContext(string pwszName, bool blEnable, uint ulExclude)
        {
            init(pwszName, blEnable, ulExclude, PBOption.ModuleDefault);
        }

        public PBContext(string pwszName, bool blEnable)
        {
            init(pwszName, blEnable, 0, PBOption.ModuleDefault);
        }

        public PBContext(string pwszName)
        {
            init(pwszName, true, 0, PBOption.ModuleDefault);
        }

        public unsafe UInt32 SetExclude(UInt32 ulExclude)
        {
            return Module1.PBSetContextExclude(m_pbContext, ulExclude);
        }

        public unsafe UInt32 SetExclude()
        {
            return Module1.PBSetContextExclude(m_pbContext, 0);
        }

        public unsafe bool Enable(bool blEnable)
        {
            // Sends 1 or 0 to the native call and reports a nonzero result as true.
            return Module1.PBEnableContext(m_pbContext, blEnable? 1 : 0) != 0;
        }

        public unsafe bool Enable()
        {
            return Module1.PBEnableContext(m_pbContext, 1) != 0;
        }

        public void Destroy()
        {
            // Suppresses finalization before releasing, so a finalizer does not release the native
            // context a second time.
            System.GC.SuppressFinalize(this);
            release();
        }
    }
}
