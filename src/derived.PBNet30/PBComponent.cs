/*
 * Wraps a native component record held through a pointer. Every constructor overload forwards to
 * init and fills in the arguments it omits: enabled, an exclude value of 0 and
 * PBOption.ModuleDefault. SetExclude and Enable pass the held pointer to Module1 calls, and
 * Destroy suppresses finalization before calling release.
 */
using System;

namespace PrivaNo.PaulBunyan
{
    public partial class PBComponent
    {
        #region Declarations
        private unsafe CPBComponent* m_pbComponent;
        #endregion

        /// <summary>
        /// Copies the name and message key out of the native struct into new managed strings, and
        /// turns a nonzero blEnable into true.
        /// </summary>
        public unsafe PBComponent(tagPB_COMPONENT* pcp, PBOption pbOption)
        {
            init(new string(pcp->pwszName), new string(pcp->pwszMessageKey), (pcp->blEnable != 0), pcp->ulExclude, pbOption);
        }

        public unsafe PBComponent(tagPB_COMPONENT* pcp)
        {
            init(new string(pcp->pwszName), new string(pcp->pwszMessageKey), (pcp->blEnable != 0), pcp->ulExclude, PBOption.ModuleDefault);
        }

        /// <summary>
        /// Reads another wrapper's native record directly, so pcp's m_pbComponent must point at a
        /// live record when this runs.
        /// </summary>
        public unsafe PBComponent(PBComponent pcp, PBOption pbOption)
        {
            init(new string(pcp.m_pbComponent->pwszName), new string(pcp.m_pbComponent->pwszMessageKey), pcp.m_pbComponent->blEnable != 0, pcp.m_pbComponent->ulExclude, pbOption);
        }

        public unsafe PBComponent(PBComponent pcp)
        {
            init(new string(pcp.m_pbComponent->pwszName), new string(pcp.m_pbComponent->pwszMessageKey), pcp.m_pbComponent->blEnable != 0, pcp.m_pbComponent->ulExclude, PBOption.ModuleDefault);
        }

        /// <summary>
        /// The name arrives as a string id plus a ResourceManager and goes to the init overload
        /// that takes both, instead of the one taking a plain name.
        /// </summary>
        public PBComponent(string ulNameStringId, System.Resources.ResourceManager hModule, string pwszMessageKey, bool blEnable, uint ulExclude, PBOption pbOption)
        {
            init(ulNameStringId, hModule, pwszMessageKey, blEnable, ulExclude, pbOption);
        }

        public PBComponent(string ulNameStringId, System.Resources.ResourceManager hModule, string pwszMessageKey, bool blEnable, uint ulExclude)
        {
            init(ulNameStringId, hModule, pwszMessageKey, blEnable, ulExclude, PBOption.ModuleDefault);
        }

        public PBComponent(string ulNameStringId, System.Resources.ResourceManager hModule, string pwszMessageKey, bool blEnable)
        {
            init(ulNameStringId, hModule, pwszMessageKey, blEnable, 0, PBOption.ModuleDefault);
        }

        public PBComponent(string ulNameStringId, System.Resources.ResourceManager hModule, string pwszMessageKey)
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

        public unsafe uint SetExclude(uint ulExclude)
        {
            return Module1.PBSetComponentExclude(m_pbComponent, ulExclude);
        }

        /// <summary>
        /// Same as SetExclude(0), returning whatever the native call returns.
        /// </summary>
        public unsafe uint SetExclude()
        {
            return Module1.PBSetComponentExclude(m_pbComponent, 0);
        }

        /// <summary>
        /// Maps true to 1 and false to 0 for the native call, and reports true when its result is
        /// nonzero.
        /// </summary>
        public unsafe bool Enable(bool blEnable)
        {
            return Module1.PBEnableComponent(m_pbComponent, blEnable?1:0) != 0;
        }

        public unsafe bool Enable()
        {
            return Module1.PBEnableComponent(m_pbComponent, 1) != 0;
        }

        /// <summary>
        /// Suppresses finalization first and then calls release, so no finalizer runs for this
        /// object after this explicit cleanup.
        /// </summary>
        public void Destroy()
        {
            GC.SuppressFinalize(this);
            release();
        }
    }
}
