/*
 * Managed wrapper around a native CPBComponent held by pointer. Every constructor funnels into an
 * init overload, and shorter overloads fill in enabled true, exclude 0 and PBOption.ModuleDefault.
 * The exclude and enable calls pass the same pointer to Module1 functions. Destroy releases the
 * native side explicitly.
 */
using System;
using System.Resources;

namespace PrivaNo.PaulBunyan {
    public partial class PBComponent
    {
        /// <summary>
        /// Native component this wrapper drives; it is set up by init and passed to each Module1
        /// call.
        /// </summary>
        private unsafe CPBComponent* m_pbComponent;

        public unsafe PBComponent(tagPB_COMPONENT* pcp, PBOption pbOption)
        {
            // Copies the native name and message key into managed strings and maps any nonzero
            // blEnable integer to true.
            init(new string(pcp->pwszName), new string(pcp->pwszMessageKey), pcp->blEnable != 0, pcp->ulExclude, pbOption) ;
        }

        public unsafe PBComponent(tagPB_COMPONENT* pcp)
        {
            init(new string(pcp->pwszName), new string(pcp->pwszMessageKey), pcp->blEnable != 0, pcp->ulExclude, PBOption.ModuleDefault) ;
        }

        public unsafe PBComponent(PBComponent pcp, PBOption pbOption)
        {
            // Reads the settings of another wrapper through its native pointer, so pcp must still
            // hold a live native component.
            CPBComponent* cp = pcp.m_pbComponent;
            init(new string(cp->pwszName), new string(cp->pwszMessageKey), cp->blEnable != 0, cp->ulExclude, pbOption) ;
        }

        public unsafe PBComponent(PBComponent pcp)
        {
            CPBComponent* cp = pcp.m_pbComponent;
            init(new string(cp->pwszName), new string(cp->pwszMessageKey), cp->blEnable != 0, cp->ulExclude, PBOption.ModuleDefault) ;
        }

        /// <summary>
        /// Takes the name as a string id plus a ResourceManager; the overloads below drop exclude,
        /// then enable, defaulting them to 0 and true.
        /// </summary>
        public PBComponent(string ulNameStringId, ResourceManager hModule, string pwszMessageKey, bool blEnable, uint ulExclude, PBOption pbOption)
        {
            init(ulNameStringId, hModule, pwszMessageKey, blEnable, ulExclude, pbOption);
        }

        public PBComponent(string ulNameStringId, ResourceManager hModule, string pwszMessageKey, bool blEnable, uint ulExclude)
        {
            init(ulNameStringId, hModule, pwszMessageKey, blEnable, ulExclude, PBOption.ModuleDefault);
        }

        public PBComponent(string ulNameStringId, ResourceManager hModule, string pwszMessageKey, bool blEnable)
        {
            init(ulNameStringId, hModule, pwszMessageKey, blEnable, 0, PBOption.ModuleDefault);
        }

        public PBComponent(string ulNameStringId, ResourceManager hModule, string pwszMessageKey)
        {
            init(ulNameStringId, hModule, pwszMessageKey, true, 0, PBOption.ModuleDefault);
        }

        public PBComponent(string pwszName, string pwszMessageKey, bool blEnable, uint ulExclude, PBOption pbOption)
        {
            init(pwszName, pwszMessageKey, blEnable, ulExclude, pbOption);
        }

        public PBComponent(string pwszName, string pwszMessageKey, bool blEnable, uint ulExclude)
        {
            init(pwszName, pwszMessageKey, blEnable, ulExclude, PBOption.ModuleDefault);
        }

        public PBComponent(string pwszName, string pwszMessageKey, bool blEnable)
        {
            init(pwszName, pwszMessageKey, blEnable, 0, PBOption.ModuleDefault);
        }

        public PBComponent(string pwszName, string pwszMessageKey)
        {
            init(pwszName, pwszMessageKey, true, 0, PBOption.ModuleDefault);
        }

        public unsafe UInt32 SetExclude(UInt32 ulExclude)
        {
            // Returns whatever PBSetComponentExclude reports for the new mask.
            return Module1.PBSetComponentExclude(m_pbComponent, ulExclude);
        }

        public unsafe UInt32 SetExclude()
        {
            // Passes a zero mask.
            return Module1.PBSetComponentExclude(m_pbComponent, 0);
        }

        public unsafe bool Enable(bool blEnable)
        {
            // Converts the bool to 1 or 0 for the native call, and its integer result back to
            // bool, where nonzero means true.
            return Module1.PBEnableComponent(m_pbComponent, blEnable? 1 : 0) != 0;
        }

        public unsafe bool Enable()
        {
            return Module1.PBEnableComponent(m_pbComponent, 1) != 0;
        }

        public void Destroy()
        {
            // Tells the runtime not to finalize this object, so cleanup is not repeated by a
            // finalizer after this explicit release.
            System.GC.SuppressFinalize(this);
            release();
        }
    }
}
