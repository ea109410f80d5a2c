/*
 * Wraps a native context record through a pointer, in the same way as the component wrapper but
 * without a message key. Every constructor forwards to init, defaulting to enabled, exclude 0 and
 * PBOption.ModuleDefault. SetExclude and Enable pass the pointer to Module1 calls, and Destroy
 * suppresses finalization before calling release.
 */
using System;

namespace PrivaNo.PaulBunyan
{
    public partial class PBContext
    {
        #region Declarations
        private unsafe CPBContext* m_pbContext;
        #endregion

        #region PBContext() constructors
        /// <summary>
        /// Copies another context's name, enable flag and exclude value from its native record and
        /// passes them to init, so pcx's pointer must be valid at this point.
        /// </summary>
        public unsafe PBContext(PBContext pcx, PBOption pbOption)
        {
            init(new string(pcx.m_pbContext->pwszName), pcx.m_pbContext->blEnable != 0, pcx.m_pbContext->ulExclude, pbOption);
        }

        public unsafe PBContext(PBContext pcx)
        {
            init(new string(pcx.m_pbContext->pwszName), pcx.m_pbContext->blEnable != 0, pcx.m_pbContext->ulExclude, PBOption.ModuleDefault);
        }

        /// <summary>
        /// The name arrives as a string id plus a ResourceManager and goes to the init overload
        /// that takes both.
        /// </summary>
        public PBContext(string ulNameStringId, System.Resources.ResourceManager hModule, bool blEnable, uint ulExclude, PBOption pbOption)
        {
            init(ulNameStringId, hModule, blEnable, ulExclude, pbOption);
        }

        public PBContext(string ulNameStringId, System.Resources.ResourceManager hModule, bool blEnable, uint ulExclude)
        {
            init(ulNameStringId, hModule, blEnable, ulExclude, PBOption.ModuleDefault);
        }

        public PBContext(string ulNameStringId, System.Resources.ResourceManager hModule, bool blEnable)
        {
            init(ulNameStringId, hModule, blEnable, 0, PBOption.ModuleDefault);
        }

        public PBContext(string ulNameStringId, System.Resources.ResourceManager hModule)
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
        #endregion

        public unsafe uint SetExclude(uint ulExclude)
        {
            return Module1.PBSetContextExclude(m_pbContext, ulExclude);
        }

        public unsafe uint SetExclude()
        {
            return Module1.PBSetContextExclude(m_pbContext, 0);
        }

        /// <summary>
        /// A true argument becomes 1 and false becomes 0, and any nonzero native result is returned
        /// as true.
        /// </summary>
        public unsafe bool Enable(bool blEnable)
        {
            return Module1.PBEnableContext(m_pbContext, blEnable ? 1 : 0) != 0;
        }

        public unsafe bool Enable()
        {
            return Module1.PBEnableContext(m_pbContext, 1) != 0;
        }

        /// <summary>
        /// Suppresses finalization before calling release, so this explicit call is the one that
        /// does the cleanup.
        /// </summary>
        public void Destroy()
        {
            GC.SuppressFinalize(this);
            release();
        }
    }
}
