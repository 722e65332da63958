/*
 * Describes one firmware build as on/off feature flags, two integer sub-versions and a
 * VersionInfo, and answers yes/no questions about it. The second constructor turns integer feature
 * codes into flags. Most version checks pass straight to FirmVer. Others first require a mode,
 * such as E4 alone, E4 plus MultiHop, or neither, and then ask FirmVer about a specific release.
 * State is set only in the constructors or by subclasses, since the fields and the FirmVer setter
 * are protected, so every query reads values fixed when the object is built.
 */
namespace hdplcmnt
{
    public class BuildInfo
    {
        protected bool EnableE4;            //E4
        protected bool EnableMultiHop;            //MultiHop     
        protected bool EnableIPstack;    // IPstack
        protected bool EnableQuickStartup;    // Quick Startup
        protected bool EnableMhpEasy;    // MHP/Easy
        protected bool EnableThumbMode;    // Thumb Mode
        protected bool EnableVLan;    // VLAN
        protected bool EnableSSL;    // SSL
        protected bool EnableSignature;    // Signature
        protected bool EnableMacFilter;    // MAC filter
        /// <summary>
        /// Compared against 2 by IsCMSRv2; the parameterless constructor sets it to 1, so such an
        /// instance never passes that check.
        /// </summary>
        protected int CMSRVersion; // 置換システムバージョン
        /// <summary>
        /// The parameterless constructor does not assign this, so it stays at the int default of 0
        /// and IsBCPv2 and IsMmpBCPv2 return false for that instance.
        /// </summary>
        protected int BCPVersion; // BCPバージョン

        /// <summary>
        /// Queried by most of the version predicates below; the protected setter means only this
        /// class or a subclass can replace it after construction.
        /// </summary>
        public VersionInfo FirmVer { get; protected set; }

        /// <summary>
        /// Builds an instance with every feature off, CMSR version 1 and BCP version 0.
        /// </summary>
        public BuildInfo()
        {
            this.FirmVer = new VersionInfo("");
            this.EnableE4 = false;
            this.EnableMultiHop = false;
            this.EnableIPstack = false;
            this.EnableQuickStartup = false;
            this.EnableMhpEasy = false;
            this.EnableThumbMode = false;
            this.EnableVLan = false;
            this.EnableSSL = false;
            this.EnableSignature = false;
            this.EnableMacFilter = false;
            this.CMSRVersion = 1;
        }
        /// <summary>
        /// Each integer feature argument enables its flag only when it is exactly 1; any other
        /// value, such as 0, 2 or -1, leaves the flag false. The two version numbers are stored as
        /// given, without range checks.
        /// </summary>
        public BuildInfo(
            VersionInfo version
            ,int e4_func
            ,int multihop_func
            ,int ipstack_func
            ,int quickstartup_func
            ,int mhpeasy_func
            ,int instructionset
            ,int vlan_func
            ,int ssl_func
            ,int signature_func
            ,int macfilter_func
            ,int cmsr_ver
            ,int bcp_ver
        )
        {
            this.FirmVer = version;
            // All flags start false so that each if below only has to switch one on; nothing here
            // turns a flag off again.
            this.EnableE4 = false;
            this.EnableMultiHop = false;
            this.EnableIPstack = false;
            this.EnableQuickStartup = false;
            this.EnableMhpEasy = false;
            this.EnableThumbMode = false;
            this.EnableVLan = false;
            this.EnableSSL = false;
            this.EnableSignature = false;
            this.EnableMacFilter = false;
            // Both values are kept unchanged and only later compared with 2, so 2, 3 or any larger
            // number counts as version 2 or above.
            this.CMSRVersion = cmsr_ver;
            this.BCPVersion = bcp_ver;

            // E4 Liteから追加されていること
            if (e4_func == 1)
            {
                this.EnableE4 = true;
            }
            // MultiHopから追加されていること
            if (multihop_func == 1)
            {
                this.EnableMultiHop = true;
            }
            // IPstackから追加されていること
            if (ipstack_func == 1)
            {
                this.EnableIPstack = true;
            }
            // Quick Startupから追加されていること
            if (quickstartup_func == 1)
            {
                this.EnableQuickStartup = true;
            }
            // MHP/Easyから追加されていること
            if (mhpeasy_func == 1)
            {
                this.EnableMhpEasy = true;
            }
            // Thumb Modeから追加されていること
            if (instructionset == 1)
            {
                this.EnableThumbMode = true;
            }
            // VLANから追加されていること
            if (vlan_func == 1)
            {
                this.EnableVLan = true;
            }
            // SSLから追加されていること
            if (ssl_func == 1)
            {
                this.EnableSSL = true;
            }
            // Signatureから追加されていること
            if (signature_func == 1)
            {
                this.EnableSignature = true;
            }
            // MAC filterから追加されていること
            if (macfilter_func == 1)
            {
                this.EnableMacFilter = true;
            }
        }



        /// <summary>
        /// True only for a build that is neither E4 nor MultiHop and whose FirmVer reports 1.01.
        /// For example, an E4 build returns false without FirmVer being consulted.
        /// </summary>
        public bool IsVer101()
        {
            if (IsE4())
            {
                return false;
            }
            if (IsMultiHop())
            {
                return false;
            }
            if (!(FirmVer.IsVer101()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires E4 but ignores MultiHop, so an E4 plus MultiHop build can still pass if FirmVer
        /// reports 1.02.
        /// </summary>
        public bool IsVer102E4()
        {
            if (!IsE4())
            {
                return false;
            }
            if (!(FirmVer.IsVer102()))
            {
                return false;
            }
            return true;
        }

        public bool IsVer103E4()
        {
            if (!IsE4())
            {
                return false;
            }
            if (!(FirmVer.IsVer103()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires E4 and MultiHop together before asking FirmVer about 1.045; a build with only
        /// one of the two modes returns false.
        /// </summary>
        public bool IsVer1045E4MHP()
        {
            if (!IsMultiHopE4())
            {
                return false;
            }
            if (!(FirmVer.IsVer1045()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ignores every mode flag and only asks FirmVer, unlike the E4MHP variants that gate the
        /// same kind of check on the build mode.
        /// </summary>
        public bool IsVer1041()
        {
            if (!(FirmVer.IsVer1041()))
            {
                return false;
            }
            return true;
        }

        public bool IsVer1045b()
        {
            if (!(FirmVer.IsVer1045b()))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Same mode gate as IsVer1045E4MHP, paired with FirmVer's 1.045b check.
        /// </summary>
        public bool IsVer1045bE4MHP()
        {
            if (!IsMultiHopE4())
            {
                return false;
            }
            if (!(FirmVer.IsVer1045b()))
            {
                return false;
            }
            return true;
        }

        public bool IsVer1046E4MHP()
        {
            if (!IsMultiHopE4())
            {
                return false;
            }
            if (!(FirmVer.IsVer1046()))
            {
                return false;
            }
            return true;
        }

        public bool IsVer1046aE4MHP()
        {
            if (!IsMultiHopE4())
            {
                return false;
            }
            if (!(FirmVer.IsVer1046a()))
            {
                return false;
            }
            return true;
        }

        public bool IsVer1046bE4MHP()
        {
            if (!IsMultiHopE4())
            {
                return false;
            }
            if (!(FirmVer.IsVer1046b()))
            {
                return false;
            }
            return true;
        }

        public bool IsVer1046eE4MHP()
        {
            if (!IsMultiHopE4())
            {
                return false;
            }
            if (!(FirmVer.IsVer1046e()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Plain counterpart of IsVer1046E4MHP: it gives the same FirmVer answer whatever the mode
        /// flags are.
        /// </summary>
        public bool IsVer1046()
        {
            if (!(FirmVer.IsVer1046()))
            {
                return false;
            }
            return true;
        }

        public bool IsVer1046a()
        {
            if (!(FirmVer.IsVer1046a()))
            {
                return false;
            }
            return true;
        }
        public bool IsVer1046b()
        {
            if (!(FirmVer.IsVer1046b()))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The 2.100 series checks, from a to e, apply no mode gate and return FirmVer's answer
        /// directly.
        /// </summary>
        public bool IsVer2_100a()
        {
            if (!(FirmVer.IsVer2_100a()))
            {
                return false;
            }
            return true;
        }

        public bool IsVer2_100b()
        {
            if (!(FirmVer.IsVer2_100b()))
            {
                return false;
            }
            return true;
        }

        public bool IsVer2_100c()
        {
            if (!(FirmVer.IsVer2_100c()))
            {
                return false;
            }
            return true;
        }
        public bool IsVer2_100d()
        {
            if (!(FirmVer.IsVer2_100d()))
            {
                return false;
            }
            return true;
        }
        public bool IsVer2_100e()
        {
            if (!(FirmVer.IsVer2_100e()))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks mode on this instance but compares the caller's versionID through the static
        /// VersionInfo.IsVersionID, so FirmVer is not used. The result depends on this build's E4
        /// and MultiHop flags together with the passed values.
        /// </summary>
        public bool IsVerE4MHP(int versionID, VersionInfo.VERSIONID cmpVersion)
        {
            if (!IsMultiHopE4())
            {
                return false;
            }
            if (!(VersionInfo.IsVersionID(versionID, cmpVersion)))
            {
                return false;
            }
            return true;
        }

        // CMSR Ver2変換ステム判断処理
        public bool IsCMSRv2()
        {
            if (!IsMultiHopE4())
            {
                return false;
            }
            if (!(FirmVer.IsVer1046e()))
            {
                return false;
            }
            if( this.CMSRVersion < 2){
                return false;
            }
            return true;
        }

        // BCP Ver.2 判断処理
        public bool IsBCPv2(){
            if( this.BCPVersion < 2)
            {
                return false;
            }
            return true;
        }

        // MmpBCP Ver.2 判断処理
        public bool IsMmpBCPv2()
        {
            if( this.BCPVersion < 2 )
            {
                return false;
            }
            return IsMultiHop();
        }

        //***********************************************************
        // public
        // E4モードか
        //***********************************************************
        public bool IsE4()
        {
            // Used both directly and as a gate by the E4 version predicates above.
            return this.EnableE4;
        }

        //***********************************************************
        // public
        // MultiHopモードか
        //***********************************************************
        public bool IsMultiHop()
        {
            return this.EnableMultiHop;
        }

        //***********************************************************
        // public
        // E4とMultiHopモードを兼ねているのか
        //***********************************************************
        public bool IsMultiHopE4()
        {
            // Uses the non-short-circuit & on two bools, so both fields are read; the result is
            // the same as && would give.
            return (this.EnableE4 & this.EnableMultiHop);
        }

        //***********************************************************
        // public
        // IP stackが搭載されているか
        //***********************************************************
        public bool IsIPstack()
        {
            return this.EnableIPstack;
        }

        //***********************************************************
        // public
        // Quick Startupが採用されているか
        //***********************************************************
        public bool IsQuickStartup()
        {
            return this.EnableQuickStartup;
        }

        //***********************************************************
        // public
        // MHP/Easyが採用されているか
        //***********************************************************
        public bool IsMhpEasy()
        {
            return this.EnableMhpEasy;
        }

        //***********************************************************
        // public
        // Thumbモードであるか
        //***********************************************************
        public bool IsThumbMode()
        {
            // Reflects the instructionset code given to the constructor, not a separate thumb
            // argument.
            return this.EnableThumbMode;
        }

        //***********************************************************
        // public
        // VLanが採用されているか
        //***********************************************************
        public bool IsVLan()
        {
            return this.EnableVLan;
        }

        //***********************************************************
        // public
        // SSLが採用されているか
        //***********************************************************
        public bool IsSSL()
        {
            return this.EnableSSL;
        }

        //***********************************************************
        // public
        // Signatureが採用されているか
        //***********************************************************
        public bool IsSignature()
        {
            return this.EnableSignature;
        }

        //***********************************************************
        // public
        // MacFilterが採用されているか
        //***********************************************************
        public bool IsMacFilter()
        {
            return this.EnableMacFilter;
        }

        //***********************************************************
        // public
        // 置換システムバージョンを返す
        //***********************************************************
        public int CMSRver()
        {
            // Returns the stored value as is; IsCMSRv2 is the check that applies the version-2
            // threshold.
            return this.CMSRVersion;
        }

        //***********************************************************
        // public
        // BCPバージョンを返す
        //***********************************************************
        public int BCPver()
        {
            // Returns 0 for instances built with the parameterless constructor, since that
            // constructor never assigns this value.
            return this.BCPVersion;
        }
    }
}
