/*
 * Turns one buffer of diagnostic bytes into display text. A caller fills m_DataInfo and then calls
 * GetStringInfo: dwData picks one of six modules and lpData holds that module's bytes.
 * GetStringInfo returns 0 unless dwData equals the owning page's m_nCurModule; otherwise it runs
 * that module's builder. Each builder reads bytes at offsets given by the ordinals of the module's
 * enum, joins multi-byte fields big-endian and turns state codes into labels through switch
 * helpers. It then stores the CRLF-separated text in m_strResult and returns 1. Unknown codes
 * become "READ ERROR value=N" text rather than exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace WelveLio
{
    /// <summary>
    /// Holds one input (m_DataInfo), one output (m_strResult) and a reference to the owning page.
    /// The builders keep no running state, so each GetStringInfo call rebuilds the whole text from
    /// the bytes present at that moment.
    /// </summary>
    class WelveLio_ParseString
    {
        /// <summary>
        /// Input record for one parse: dwData names the module as a Cur_Module ordinal and lpData
        /// carries that module's raw bytes. Because this is a struct, m_DataInfo is stored inline
        /// in the parser, so callers assign its fields (or the whole value) directly on the parser
        /// instance.
        /// </summary>
        public struct DataInfo
        {
            /// <summary>
            /// Module selector. It is compared with the page's m_nCurModule and then switched on; 0
            /// through 5 map to EST, ENAS, EGSM, EGPRS, ERRC and EHSDPA.
            /// </summary>
            public  int dwData;
            public int cbData;
            /// <summary>
            /// Raw bytes indexed by enum ordinal. The array must be non-null and at least as long
            /// as the chosen module's MAX member (62 ST, 52 NAS, 152 GSM, 115 GPRS, 56 RRC, 17
            /// HSDPA bytes). A shorter array makes the builder throw IndexOutOfRangeException
            /// partway through, and m_strResult keeps its old text.
            /// </summary>
            public byte [] lpData;
        }
        

        // Cur_Module
        enum Cur_Module
		{
			/// <summary>
			/// Values are implicit: EST 0, ENAS 1, EGSM 2, EGPRS 3, ERRC 4, EHSDPA 5. GetStringInfo
			/// casts them to int to match dwData, so reordering these members changes which builder
			/// a given number reaches.
			/// </summary>
			EST,
			ENAS,
			EGSM,
			EGPRS,
			ERRC,
			EHSDPA
        }


        //-----------文件映射標記定義
        [Flags]
        public enum FileMapAccess :uint
        {
            /// <summary>
            /// [Flags] lets these be OR-combined, e.g. FileMapRead | FileMapWrite gives 0x0006.
            /// MapViewOfFile takes its access as a plain uint, so a value or combination must be
            /// cast before it is passed.
            /// </summary>
            FileMapCopy	 = 0x0001,
            FileMapWrite = 0x0002,
            FileMapRead  = 0x0004,
            FileMapAllAccess = 0x001f,
            fileMapExecute = 0x0020,
        }



        // GSM Information

	    enum GSM_INFO
		{
			/// <summary>
			/// Byte layout of the GSM buffer. Each member's ordinal is its offset in lpData, and
			/// names ending in _0.._3 or 0..3 are the bytes of one big-endian field, most
			/// significant first. Offsets 0–25 hold serving-cell basics and 26–102 a serving row
			/// plus six neighbour rows. The rest hold reselection, CCCH, dedicated, timer and power
			/// data. Inserting or moving a member shifts every later offset.
			/// </summary>
			G_PLMN0 ,
			G_PLMN1 ,
			G_PLMN2 ,
			G_LAC0,
			G_LAC1,
			GSM_ARFCN0,
			GSM_ARFCN1,
			BSIC0,
			BSIC1,
			C1_0,
			C1_1,
			C1_2,
			C1_3,
			C2_0,
			C2_1,
			C2_2,
			C2_3,
			RXLEV,
			SI2BISIND,
			SI2TERIND,
			T3212V0,
			T3212V1,
			T3212V2,
			T3212V3,
			MSCR,
			SGSNR,   
			// 26
			S_ARFCN0 ,       /******serving cell information******/
			S_ARFCN1,  
			S_RXLEV  ,
			S_C1_0,
			S_C1_1 ,
			S_C1_2  ,
			S_C1_3   ,
			S_C2_0,
			S_C2_1,
			S_C2_2,
			S_C2_3,
			/// <summary>
			/// Each cell row (S and N1 to N6) is 11 bytes: ARFCN 2, RXLEV 1, C1 4, C2 4. N1
			/// therefore starts at 37 and N6 at 92, and GetGSMString repeats the same decode for
			/// each row.
			/// </summary>
			N1_ARFCN0,
			N1_ARFCN1,
			N1_RXLEV,
			N1_C1_0,
			N1_C1_1,
			N1_C1_2,
			N1_C1_3,
			N1_C2_0,
			N1_C2_1,
			N1_C2_2,
			N1_C2_3,
			N2_ARFCN0,
			N2_ARFCN1,
			N2_RXLEV,
			N2_C1_0,
			N2_C1_1,
			N2_C1_2,
			N2_C1_3,
			N2_C2_0,
			N2_C2_1,
			N2_C2_2,
			N2_C2_3,
			N3_ARFCN0,
			N3_ARFCN1,
			N3_RXLEV,
			N3_C1_0,
			N3_C1_1,
			N3_C1_2,
			N3_C1_3,
			N3_C2_0,
			N3_C2_1,
			N3_C2_2,
			N3_C2_3,
			N4_ARFCN0,
			N4_ARFCN1,
			N4_RXLEV,
			N4_C1_0,
			N4_C1_1,
			N4_C1_2,
			N4_C1_3,
			N4_C2_0,
			N4_C2_1,
			N4_C2_2,
			N4_C2_3,
			N5_ARFCN0,
			N5_ARFCN1,
			N5_RXLEV,
			N5_C1_0,
			N5_C1_1,
			N5_C1_2,
			N5_C1_3,
			N5_C2_0,
			N5_C2_1,
			N5_C2_2,
			N5_C2_3,
			N6_ARFCN0,
			N6_ARFCN1,
			N6_RXLEV,
			N6_C1_0,
			N6_C1_1,
			N6_C1_2,
			N6_C1_3,
			N6_C2_0,
			N6_C2_1,
			N6_C2_2,
			N6_C2_3 ,
			/// <summary>
			/// Starts at offset 103, right after the N6 row ends at 102.
			/// </summary>
			SCELL_ARFCN0,
			SCELL_ARFCN1,
			SCELL_RXLEV,
			SCELL_C1_0,
			SCELL_C1_1,
			SCELL_C1_2,
			SCELL_C1_3,
			SCELL_DSCINIT0,
			SCELL_DSCINIT1,
			SCELL_DSCINIT2,
			SCELL_DSCINIT3,
			SCELL_DSCVAL0,
			SCELL_DSCVAL1,
			SCELL_DSCVAL2,
			SCELL_DSCVAL3,
			SCELL_RLT,
			SCELL_RLTCNT,
			CCCH_CONF,
			AG_BLK_RES,
			PA_MFRMS,
			CHMODE,
			TIMEADV,
			CIPHERING,
			AT_CHANTYPE,
			AT_SLOTNUM,
			AT_NONHOP,
			AT_ARFCN0,
			AT_ARFCN1,
			BT_CHANTYPE,
			BT_SLOTNUM,
			BT_NONHOP,
			BT_ARFCN0,
			BT_ARFCN1 ,
			RR_RELCAUSE,
			RR_COUNTER,
			/// <summary>
			/// T3126 is four bytes (138–141). The RLC timers after it are single bytes except
			/// T3192, which is two (145–146).
			/// </summary>
			RR_T3126_0,       /******RR Timer******/
			RR_T3126_1,
			RR_T3126_2,
			RR_T3126_3,
			RR_T3164,     /******RLC UL Timer******/
			RR_T3166,
			RR_T3190,
			RR_T3192_0,    /******RLC DL Timer******/
			RR_T3192_1,
			RXLEV_FULL,
			RXLEV_SUB,
			RXQUAL_FULL,
			RXQUAL_SUB,
			TXPWR_LEV,
			/// <summary>
			/// Sentinel, not a field. Its ordinal 152 is the GSM byte count used to size
			/// m_dwGSMInfo, and also the minimum lpData length for GetGSMString.
			/// </summary>
			GSM_MAX
		}




        // GPRS Information
        
            enum GPRS_INFO
		    {
			    /// <summary>
			    /// Byte layout of the GPRS buffer by ordinal. It starts with 4 PBCCH/PCCCH bytes.
			    /// Then come seven 15-byte cell rows (ARFCN 2, RX 1, C1 4, C31 4, C32 4) for the
			    /// serving cell and six neighbours. Six single-byte mode and coding fields end it.
			    /// </summary>
			    PCCCH_REL ,/******PBCCH_PCCCH Information******/
			    PBCCH_BLKS_0,
			    PBCCH_BLKS_1,
			    PRACH_BLKS,
			    GS_ARFCN_0           /******Serving cell Information******/, 
			    GS_ARFCN_1        ,
			    GS_RX          ,
			    GS_C1_0        ,
			    GS_C1_1        ,
			    GS_C1_2        ,
			    GS_C1_3        ,
			    GS_C31_0        ,
			    GS_C31_1        ,
			    GS_C31_2        ,
			    GS_C31_3      ,
			    GS_C32_0       ,
			    GS_C32_1       ,
			    GS_C32_2       ,
			    GS_C32_3      ,
			    /// <summary>
			    /// Neighbour rows follow the serving row at 4–18. GN1 starts at 19, and each
			    /// further row starts 15 bytes later, up to GN6 at 94–108.
			    /// </summary>
			    GN1_ARFCN_0           /******Neighbor cell 1 Information******/,
			    GN1_ARFCN_1        ,
			    GN1_RX          ,
			    GN1_C1_0        ,
			    GN1_C1_1        ,
			    GN1_C1_2        ,
			    GN1_C1_3        ,
			    GN1_C31_0        ,
			    GN1_C31_1        ,
			    GN1_C31_2        ,
			    GN1_C31_3     ,
			    GN1_C32_0       ,
			    GN1_C32_1       ,
			    GN1_C32_2       ,
			    GN1_C32_3      ,
			    GN2_ARFCN_0           /******Neighbor cell 2 Information******/,
			    GN2_ARFCN_1        ,
			    GN2_RX          ,
			    GN2_C1_0        ,
			    GN2_C1_1        ,
			    GN2_C1_2        ,
			    GN2_C1_3        ,
			    GN2_C31_0        ,
			    GN2_C31_1        ,
			    GN2_C31_2        ,
			    GN2_C31_3      ,
			    GN2_C32_0       ,
			    GN2_C32_1       ,
			    GN2_C32_2       ,
			    GN2_C32_3      ,
			    GN3_ARFCN_0           /******Neighbor cell 3 Information******/,
			    GN3_ARFCN_1        ,
			    GN3_RX          ,
			    GN3_C1_0        ,
			    GN3_C1_1        ,
			    GN3_C1_2        ,
			    GN3_C1_3        ,
			    GN3_C31_0        ,
			    GN3_C31_1        ,
			    GN3_C31_2        ,
			    GN3_C31_3      ,
			    GN3_C32_0       ,
			    GN3_C32_1       ,
			    GN3_C32_2       ,
			    GN3_C32_3      ,
			    GN4_ARFCN_0           /******Neighbor cell 4 Information******/,
			    GN4_ARFCN_1        ,
			    GN4_RX          ,
			    GN4_C1_0        ,
			    GN4_C1_1        ,
			    GN4_C1_2        ,
			    GN4_C1_3        ,
			    GN4_C31_0        ,
			    GN4_C31_1        ,
			    GN4_C31_2        ,
			    GN4_C31_3      ,
			    GN4_C32_0       ,
			    GN4_C32_1       ,
			    GN4_C32_2       ,
			    GN4_C32_3      ,
			    GN5_ARFCN_0           /******Neighbor cell 5 Information******/,
			    GN5_ARFCN_1        ,
			    GN5_RX          ,
			    GN5_C1_0        ,
			    GN5_C1_1        ,
			    GN5_C1_2        ,
			    GN5_C1_3        ,
			    GN5_C31_0        ,
			    GN5_C31_1        ,
			    GN5_C31_2        ,
			    GN5_C31_3      ,
			    GN5_C32_0       ,
			    GN5_C32_1       ,
			    GN5_C32_2       ,
			    GN5_C32_3      ,
			    GN6_ARFCN_0           /******Neighbor cell 6 Information******/,
			    GN6_ARFCN_1        ,
			    GN6_RX          ,
			    GN6_C1_0        ,
			    GN6_C1_1        ,
			    GN6_C1_2        ,
			    GN6_C1_3        ,
			    GN6_C31_0        ,
			    GN6_C31_1        ,
			    GN6_C31_2        ,
			    GN6_C31_3      ,
			    GN6_C32_0       ,
			    GN6_C32_1       ,
			    GN6_C32_2       ,
			    GN6_C32_3      ,
			    /// <summary>
			    /// Offset 109. GetGPRSString decodes NC_mode and the coding schemes only when this
			    /// byte is exactly 1.
			    /// </summary>
			    SYS_GSM,
			    UL_CS,
			    DL_CS,
			    NC_mode,
			    UL_TBF_mode,
			    DL_TBF_mode,    
			    /// <summary>
			    /// Sentinel ordinal 115, the GPRS byte count.
			    /// </summary>
			    GPRS_MAX
            }




        // NAS Information
            enum NAS_INFO
		    {
		        /// <summary>
		        /// Byte layout of the NAS buffer by ordinal. Multi-byte items are stored most
		        /// significant byte first: the timers T3212 and T3312 take 4 bytes, PLMN 3, LAC 2,
		        /// IMSI 8, and TMSI and PTMSI 4 each.
		        /// </summary>
		        MM,
		        MMSUB,
		        DUALMODE,
		        MMT3212_0,	
		        MMT3212_1,			
		        MMT3212_2,			
		        MMT3212_3,
		        MMREJECTCAU,
		        ATTEMPCTR,
		        SIMST,
		        GMMSTATE,
		        GMMSUBST,
		        T3312_0,	
		        T3312_1,			
		        T3312_2,			
		        T3312_3,	
		        GMMREJCAU,
		        GMMATMCTR,
		        GMMMTTYPE,
		        GMMMTCAUSE,
		        CNINFO,
		        NETOPMODE,
		        SRVDOMAIN,
		        PDPTYPE,
		        PLMNID_0,	
		        PLMNID_1,			
		        PLMNID_2,			
		        N_LAC_0,			
		        N_LAC_1,			
		        N_RAC,			
		        /// <summary>
		        /// Offsets 30–37. GetNASString prints the first byte with a one-digit minimum width
		        /// and the other seven with two, so the hex string has 15 digits when IMSI_0 is
		        /// below 0x10.
		        /// </summary>
		        IMSI_0,			
		        IMSI_1,			
		        IMSI_2,			
		        IMSI_3,			
		        IMSI_4,			
		        IMSI_5,			
		        IMSI_6,			
		        IMSI_7,			
		        TMSI_0,			
		        TMSI_1,			
		        TMSI_2,			
		        TMSI_3,			
		        PTMSI_0,			
		        PTMSI_1,			
		        PTMSI_2,			
		        PTMSI_3,			
		        PDPCONST,			
		        PDPST,			
		        RABMST,
		        /// <summary>
		        /// Offset 49 selects which of the next two bytes is shown: 1 means ATT_type at 50
		        /// is decoded, and anything else means DET_type at 51.
		        /// </summary>
		        ATT_DET,
		        ATT_type,
		        DET_type,    
		        /// <summary>
		        /// Sentinel ordinal 52, the NAS byte count.
		        /// </summary>
		        NAS_MAX
            }
	



        // RRC Information

            enum RRC_INFO
            {
			    /// <summary>
			    /// Byte layout of the RRC buffer. It holds three state codes and a version byte,
			    /// then two 2-byte serving-cell numbers at 4–7. Twelve 4-byte big-endian timers
			    /// follow, from offset 8 to 55.
			    /// </summary>
			    TASK,
			    CS,
			    MEAS,
			    VERSION,
			    SERV_CELL0,
			    SERV_CELL1,
			    SERV_CELL2,
			    SERV_CELL3,
			    T300_0,	
			    T300_1,			
			    T300_2,			
			    T300_3,			
			    T302_0,			
			    T302_1,			
			    T302_2,			
			    T302_3,			
			    T304_0,			
			    T304_1,			
			    T304_2,			
			    T304_3,			
			    T305_0,			
			    T305_1,			
			    T305_2,			
			    T305_3,			
			    T307_0,			
			    T307_1,			
			    T307_2,			
			    T307_3,			
			    T308_0,			
			    T308_1,			
			    T308_2,			
			    T308_3,			
			    T312I_0,			
			    T312I_1,			
			    T312I_2,			
			    T312I_3,			
			    T312C_0,			
			    T312C_1,			
			    T312C_2,			
			    T312C_3,			
			    T313_0,			
			    T313_1,			
			    T313_2,			
			    T313_3,			
			    T314_0,			
			    T314_1,			
			    T314_2,			
			    T314_3,			
			    T315_0,			
			    T315_1,			
			    T315_2,			
			    T315_3,			
			    T316_0,			
			    T316_1,			
			    T316_2,			
			    T316_3,	
			    /// <summary>
			    /// Sentinel ordinal 56, the RRC byte count.
			    /// </summary>
			    RRC_MAX
            }




        // ST Information
     
            enum ST_INFO
			{
			    /// <summary>
			    /// Byte layout of the ST summary buffer, with ordinals as offsets. Paired names
			    /// (xxx1/xxx2 or xxx0/xxx1) form big-endian 16-bit values, and TMSI/PTMSI form
			    /// 32-bit ones.
			    /// </summary>
			    L1,
			    RRC,
			    UARFCN1,
			    UARFCN2,
			    ARFCN1,
			    ARFCN2,
			    RSSI1,
			    RSSI2,
			    RxAGC1,
			    RxAGC2,
			    MMST,
			    MMSST,
			    GMMST,
			    GMMSST,
			    TMSI0,
			    TMSI1,
			    TMSI2,
			    TMSI3,
			    PTMSI0,
			    PTMSI1,
			    PTMSI2,
			    PTMSI3,
			    PLMN0,
			    PLMN1,
			    PLMN2,
			    CNID,			
			    LAC0,			
			    LAC1,			
			    RAC,			
			    W_RFST,			
			    W_FREQPSC0,			
			    W_FREQPSC1,			
			    W_FREQPSC2,			
			    W_FREQPSC3,			
			    W_ACTSET0,			
			    W_ACTSET1,			
			    W_RSCP0,			
			    W_RSCP1,			
			    W_ECIO0,			
			    W_ECIO1,			
			    W_SSECIO0,			
			    W_SSECIO1,			
			    W_SSECIO2,			
			    W_SSECIO3,			
			    W_RXTX0,			
			    W_RXTX1,			
			    W_RXTX2,			
			    W_RXTX3,			
			    /// <summary>
			    /// GSM fields at 48–57. GetSTString prints only ARFCN and RSSI from this group, but
			    /// all ten bytes must still be present because later members sit after them.
			    /// </summary>
			    G_ARFCN0,			
			    G_ARFCN1,			
			    G_RSSI0,			
			    G_RSSI1,			
			    G_SSECIO0,			
			    G_SSECIO1,			
			    G_RXAGC0,			
			    G_RXAGC1,			
			    G_TXAGC0,			
			    G_TXAGC1	,
			    /// <summary>
			    /// Second and third WCDMA active-set entries at 58–61. They come after the GSM
			    /// group rather than beside W_ACTSET0/1 at 34–35, and the incoming buffer must
			    /// follow this same order.
			    /// </summary>
			    W_ACTSET2	,
			    W_ACTSET3	,
			    W_ACTSET4	,
			    W_ACTSET5	,
			    /// <summary>
			    /// Sentinel ordinal 62, the ST byte count.
			    /// </summary>
			    ST_MAX	
            }


            
            // HSPDA Information
            enum HSPDA_INFO
		    {
		        /// <summary>
		        /// Byte layout of the HSDPA buffer. ACTION, STATUS and CATEGORY come first (0–2).
		        /// The detail fields from offset 3 on are printed by GetHSDPAString only when
		        /// STATUS is non-zero.
		        /// </summary>
		        ACTION,
                STATUS,
                CATEGORY,
                HRNTI_0,
                HRNTI_1,
                HSPSC_0,
                HSPSC_1,
                SCCHNUM,
                T1_TIMER_0,
                T1_TIMER_1,
                WINSIZE,
                CQI_FBK_CYCLE,
                CQI_REP_FACTOR,
                DELTA_CQI,
                DELTA_ACK,
                DELTA_NACK,
                ACK_NACK_REQ_FAC,
						/// <summary>
						/// Sentinel ordinal 17, the HSDPA byte count.
						/// </summary>
						HSDPA_MAX					
            }





        // DLL values
        private const int GSDI_SUPPORT_HPLMN_TIMER = 0x01;
        private const int GSDI_SUPPORT_MENU_CONTROL = 0x02;
        private const int GSDI_SUPPORT_ACTING_HPLMN = 0x04;
        private const int GSDI_SUPPORT_3G_FLAG = 0x08;
        /// <summary>
        /// Vocoder mode codes matched in GetSPEECHSTValue. 0 and 6 have no constant, so those byte
        /// values fall to the READ ERROR text.
        /// </summary>
        private const int QDSP_VOC_MODE_IS733_V = 1;
        private const int QDSP_VOC_MODE_IS127_V = 2;
        private const int QDSP_VOC_MODE_AMR_V = 3;
        private const int QDSP_VOC_MODE_GSM_EFR_V = 4;
        private const int QDSP_VOC_MODE_GSM_FR_V = 5;
        private const int QDSP_VOC_MODE_GSM_HR_V = 7;
        private const int QDSP_VOC_MODE_G711_V = 8;
        /// <summary>
        /// Rate codes for GetAMRMODESTValue. The AMR rates 0–7 and the GSM rates 8–10 share one
        /// switch, so the values must stay distinct or that switch will not compile.
        /// </summary>
        private const int QDSP_AMR_RATE_475  = 0;
        private const int QDSP_AMR_RATE_515 = 1;
        private const int QDSP_AMR_RATE_590 = 2;
        private const int QDSP_AMR_RATE_670 = 3;
        private const int QDSP_AMR_RATE_740 = 4;
        private const int QDSP_AMR_RATE_795 = 5;
        private const int QDSP_AMR_RATE_1020 = 6;
        private const int QDSP_AMR_RATE_1220 = 7;
        private const int QDSP_GSM_FULL_RATE = 8;
        private const int QDSP_GSM_HALF_RATE = 9;
        private const int QDSP_GSM_ENH_FULL_RATE = 10;
        /// <summary>
        /// Frame status codes for GetAMRSTATUSSTValue, with GSM 0–3 here and AMR 4–11 below. All
        /// are case labels of one switch, so they may not overlap.
        /// </summary>
        private const int QDSP_GSM_SID = 0;
        private const int QDSP_GSM_SPEECH_GOOD = 1;
        private const int QDSP_GSM_BFI = 2;
        private const int QDSP_GSM_INVALID_SID = 3 ;
        /// <summary>
        /// Attach types 1–3 for GetNAS_ATT_Value. The detach constants below reuse 1–3, which works
        /// because they sit in a different switch, GetNAS_DET_Value.
        /// </summary>
        private const int GMM_GPRS_ATTACH = 0x01 ;
        private const int GMM_GPRS_ATTACH_WHILE_IMSI_ATTACHED = 0x02 ;
        private const int GMM_COMBINED_GPRS_IMSI_ATTACH = 0x03 ;
        private const int GMM_GPRS_DETACH = 0x01 ;
        private const int GMM_MO_IMSI_DETACH = 0x02 ;
        private const int GMM_COMBINED_GPRS_IMSI_DETACH = 0x03 ;
        /// <summary>
        /// NC measurement modes 0–3, matched by GetGPRS_NC_mode_Value.
        /// </summary>
        private const int NC_MEAS_NC0 = 0x00 ;
        private const int NC_MEAS_NC1 = 0x01 ;
        private const int NC_MEAS_NC2 = 0x02 ;
        private const int NC_MEAS_RESET = 0x03 ;
        /// <summary>
        /// The AMR frame codes continue from 4, directly after QDSP_GSM_INVALID_SID at 3, so both
        /// groups fit in one switch.
        /// </summary>
        private const int QDSP_AMR_SPEECH_GOOD  = 4 ;
        private const int QDSP_AMR_SPEECH_DEGRADED  = 5 ;
        private const int QDSP_AMR_ONSET = 6 ;
        private const int QDSP_AMR_SPEECH_BAD = 7  ;
        private const int QDSP_AMR_SID_FIRST = 8  ;
        private const int QDSP_AMR_SID_UPDATE  = 9 ;
        private const int QDSP_AMR_SID_BAD = 10 ;
        private const int QDSP_AMR_NO_DATA = 11 ;
        private const int CMX_AF_GET_TIME  = 0 ;
        private const int CMX_AF_PLAY = 1 ;
        private const int CMX_AF_RINGER = 2 ;
        private const int CMX_AF_QCP_REC  = 3 ;
        private const int CMX_AF_AUDIOP = 4 ;
        private const int CMX_AF_PLAY_MULTI = 5 ;
        private const int CMX_AF_GET_SPEC = 6 ;
        private const int CMX_AF_MM_REC  = 7 ;
        private const int CMX_AF_NONE  = 8 ;
        /// <summary>
        /// Channel mode codes for GetGSMChMode. Each value must be unique within that switch.
        /// </summary>
        private const int SIGNALLING_ONLY = 0 ;
        private const int SPEECH_V1 = 0x01 ;
        private const int SPEECH_V2 = 0x21 ;
        private const int SPEECH_V3 = 0x41 ;
        private const int DATA_9600 = 0x03 ;
        private const int DATA_4800 = 0x0B ;
        private const int DATA_2400 = 0x13 ;
		private const int DATA_14400 = 0x0F ;
        private const int MAX_PAGE = 6 ;
        private const int MAX_NUM_PAGE = 41 ;
        /// <summary>
        /// Maximum label width. Lookup helpers insert one "\n" at index 22 into any label longer
        /// than this.
        /// </summary>
        private const int MAX_INFOLEN = 22 ;



        /// <summary>
        /// One byte per layout offset, each sized from its enum's MAX sentinel: 62, 52, 152, 115,
        /// 56 and 17 bytes.
        /// </summary>
        byte[] m_dwSTInfo = new byte[(int) ST_INFO.ST_MAX];
        byte[] m_dwNASInfo = new byte[(int) NAS_INFO.NAS_MAX];
        byte[] m_dwGSMInfo = new byte[(int) GSM_INFO.GSM_MAX];
        byte[] m_dwGPRSInfo = new byte[(int) GPRS_INFO.GPRS_MAX];
        byte[] m_dwRRCInfo = new byte[(int) RRC_INFO.RRC_MAX];
        byte[] m_dwHSDPAInfo = new byte[(int) HSPDA_INFO.HSDPA_MAX];



        /// <summary>
        /// Owning page, read only for m_nCurModule in GetStringInfo and set once by the
        /// constructor.
        /// </summary>
        WelveLio m_Page;
        /// <summary>
        /// Output text. A builder replaces it only when it finishes, so after GetStringInfo returns
        /// 0 it still holds the previous result.
        /// </summary>
        public string m_strResult;
        /// <summary>
        /// Input set by the caller before GetStringInfo. The builders read lpData straight from
        /// here.
        /// </summary>
        public DataInfo m_DataInfo;


        /// <summary>
        /// All 32 bits set. Passed as the hFile argument of CreateFileMapping, this value asks
        /// Win32 for a mapping backed by system memory instead of a file on disk.
        /// </summary>
        private static readonly UIntPtr NoFileHandle = (UIntPtr) 0xFFFFffff;


        /// <summary>
        /// Win32 CreateFileMapping, imported from coredll.dll, the Windows CE system library. It
        /// returns a mapping handle, or IntPtr.Zero on failure, and SetLastError = true keeps the
        /// error code for Marshal.GetLastWin32Error. The size is given as high and low 32-bit
        /// halves, and a non-null lpName lets other code open the same mapping by name.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern IntPtr CreateFileMapping(
                    UIntPtr hFile,
                    IntPtr lpFileMappigAttributes,
                    FileMapProtection flProtect,
                    uint dwMaximumSizeHigh,
                    uint dwMaximumSizeLow,
                    string lpName);


        /// <summary>
        /// Maps a view of a mapping handle into this process and returns its address, or
        /// IntPtr.Zero on failure. Access is a FileMapAccess value cast to uint, and the offset is
        /// given as high and low halves. A dwNumberOfBytesToMap of 0 maps the whole object.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern IntPtr MapViewOfFile(
                 IntPtr hFileMappingObject,
                 uint dwDesiredAccess,
                 uint dwFileOffsetHigh,
                 uint dwFileOffsetLow,
                 int dwNumberOfBytesToMap);












        // FileMapProtection types
        private enum FileMapProtection : uint
        {
            /// <summary>
            /// Protection passed as flProtect to CreateFileMapping. The Page values are
            /// alternatives to one another, and Section attributes are added by OR through a cast,
            /// since the enum has no [Flags].
            /// </summary>
            PageReadonly = 0x02,
            PageReadWrite = 0x04,
            PageWriteCopy = 0x08,
            PageExecuteRead = 0x20,
            PageExecuteReadWrite = 0x40,
            SectionCommit = 0x8000000,
            SectionImage = 0x1000000,
            SectionNoCache = 0x10000000,
            SectionReserve = 0x4000000,
        }

        /// <summary>
        /// Stores the page whose m_nCurModule gates GetStringInfo. Nothing is checked here, so a
        /// null page makes the first GetStringInfo call throw NullReferenceException.
        /// </summary>
        public WelveLio_ParseString(WelveLio page)
        {
            this.m_Page = page;
        }

        /// <summary>
        /// Entry point. It returns the builder's 1 after m_strResult has been rewritten. It returns
        /// 0 with m_strResult untouched when the data belongs to a module other than the page's
        /// current one, or when dwData is not 0–5. Example: with m_nCurModule 2 and dwData 2 it
        /// runs GetGSMString; with dwData 3 and m_nCurModule 2 it returns 0 at once.
        /// </summary>
        public int GetStringInfo()
        {
            int iRet = 0;

            // Drops any buffer tagged for a module other than the one m_nCurModule names. Because
            // this check comes before the switch, even a valid module number is ignored while the
            // page is set to another module.
            if (m_Page.m_nCurModule != m_DataInfo.dwData)
            {
                return 0;
            }

            // The case order here differs from the enum, but matching is by value, so HSDPA (5)
            // and RRC (4) still reach their own builders.
            switch (m_DataInfo.dwData)
            {
                case (int) Cur_Module.EST :		// EST
				    iRet = GetSTString();
				    break;
			    case (int) Cur_Module.ENAS :   // NAS
				    iRet = GetNASString();
				    break;
			    case (int) Cur_Module.EGSM :
				    iRet = GetGSMString();
				    break;
			    case (int) Cur_Module.EGPRS :
				    iRet = GetGPRSString();
				    break;
                case (int) Cur_Module.EHSDPA:
				    iRet =  GetHSDPAString();
				    break;
			    case (int) Cur_Module.ERRC:
				    iRet =  GetRRCString();
				    break;
			    // Values outside 0–5 return 0. The equality check above has already passed, so
			    // this happens only when m_nCurModule itself holds such a value.
			    default:
				    return 0;
            }

            return iRet;
        }


        //***********************************************************************
        //***********************************************************************

        int GetSTString()
        {
		    // Builds the ST summary in fixed order, with blank CRLF lines between groups: layer
		    // states, then identities and area codes, then WCDMA radio values, then GSM values. It
		    // reads offsets up to 61, so lpData needs 62 bytes.
		    string str = "";
		    string strMsg;

		    // Single-byte state codes go through lookup helpers, which turn unknown values into
		    // READ ERROR text instead of throwing.
		    strMsg = String.Format("L1 ST: {0}\r\n", GetL1STValue(m_DataInfo.lpData[(int) ST_INFO.L1]));
		    str = str + strMsg;

		    strMsg = String.Format("RRC ST: {0}\r\n", GetRRCSTValue(m_DataInfo.lpData[(int) ST_INFO.RRC]));
		    str = str + strMsg;

		    // Two bytes joined big-endian: 0x02 and 0x9A give 0x029A, printed as 666. Each byte is
		    // promoted to int before << 8, so the high byte is kept rather than shifted out.
		    strMsg = String.Format("UAFRCN: {0}\r\n", (m_DataInfo.lpData[(int) ST_INFO.UARFCN1] << 8 | m_DataInfo.lpData[(int) ST_INFO.UARFCN2]));
		    str = str + strMsg;

		    strMsg = String.Format("ARFCN: {0}\r\n", (m_DataInfo.lpData[(int) ST_INFO.ARFCN1] << 8 | m_DataInfo.lpData[(int) ST_INFO.ARFCN2]));
		    str = str + strMsg;

		    // Stored as a magnitude and printed with a leading minus: bytes 0x00 and 0x55 give
		    // "RSSI: -85".
		    strMsg = String.Format("RSSI: -{0}\r\n", (m_DataInfo.lpData[(int) ST_INFO.RSSI1] << 8 | m_DataInfo.lpData[(int) ST_INFO.RSSI2]));
		    str = str + strMsg;

		    // Empty line separating the state group from the mobility-management states below.
		    str = str + "\r\n" ;

		    strMsg = String.Format("RxAGC: {0}\r\n", (m_DataInfo.lpData[(int) ST_INFO.RxAGC1] << 8 | m_DataInfo.lpData[(int) ST_INFO.RxAGC2]));
		    str = str + strMsg;

		    strMsg = String.Format("MMST: {0}\r\n", GetMMSTValue(m_DataInfo.lpData[(int) ST_INFO.MMST]));
		    str = str + strMsg;

		    strMsg = String.Format("MMsST: {0}\r\n", GetMMsSTValue(m_DataInfo.lpData[(int) ST_INFO.MMSST]));
		    str = str + strMsg;

		    strMsg = String.Format("GMMST: {0}\r\n", GetGMMSTValue(m_DataInfo.lpData[(int) ST_INFO.GMMST]));
		    str = str + strMsg;

		    strMsg = String.Format("GMMsST: {0}\r\n", GetGMMsSTValue(m_DataInfo.lpData[(int) ST_INFO.GMMSST]));
		    str = str + strMsg;

		    str = str + "\r\n" ;

		    // Four bytes joined big-endian and shown as unpadded uppercase hex:
		    // 0x00,0x00,0x0A,0xBC prints 0xABC. If the first byte is 0x80 or above, << 24 sets the
		    // int sign bit, but {0:X} still prints all eight hex digits, e.g. 0xFFFFFFFF.
		    strMsg = String.Format("TMSI: 0x{0:X}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.TMSI0] << 24 | m_DataInfo.lpData[(int) ST_INFO.TMSI1] << 16 | m_DataInfo.lpData[(int) ST_INFO.TMSI2] << 8 | m_DataInfo.lpData[(int) ST_INFO.TMSI3]));
		    str = str + strMsg;

		    strMsg = String.Format("PTMSI: 0x{0:X}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.PTMSI0] << 24 | m_DataInfo.lpData[(int) ST_INFO.PTMSI1] << 16 | m_DataInfo.lpData[(int) ST_INFO.PTMSI2] << 8| m_DataInfo.lpData[(int) ST_INFO.PTMSI3]));
		    str = str + strMsg;

		    // The three PLMN bytes form one 24-bit number, so leading zero nibbles vanish:
		    // 0x01,0x23,0x45 prints 0x12345. The CNID code after the slash is a separate lookup.
		    strMsg = String.Format("PLMN/CNID: 0x{0:X}/{1}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.PLMN0] << 16 | m_DataInfo.lpData[(int) ST_INFO.PLMN1] << 8 | m_DataInfo.lpData[(int) ST_INFO.PLMN2]), 
				    GetCNIDSTValue(m_DataInfo.lpData[(int) ST_INFO.CNID]));
		    str = str + strMsg;

		    // LAC comes from two bytes and RAC from one, both in unpadded hex: LAC 0x1A,0x2B with
		    // RAC 0x05 prints "LAC/RAC: 0x1A2B/0x5".
		    strMsg = String.Format("LAC/RAC: 0x{0:X}/0x{1:X}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.LAC0] << 8 | m_DataInfo.lpData[(int) ST_INFO.LAC1]), m_DataInfo.lpData[(int) ST_INFO.RAC]);
		    str = str + strMsg;

		    str = str + "\r\n" ;

		    // RF state code. Codes missing from GetRFSTValue's table, such as 5 or 6, appear as
		    // READ ERROR text.
		    strMsg = String.Format("WCDMA RF State: {0}\r\n", GetRFSTValue(m_DataInfo.lpData[(int) ST_INFO.W_RFST]));
		    str = str + strMsg;

		    // Two 16-bit values on one line, the first from offsets 30–31 and the second from
		    // 32–33.
		    strMsg = String.Format("WCDMA FREQ PSC: {0} {1}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.W_FREQPSC0] << 8 | m_DataInfo.lpData[(int) ST_INFO.W_FREQPSC1]),
				    (m_DataInfo.lpData[(int) ST_INFO.W_FREQPSC2] << 8 | m_DataInfo.lpData[(int) ST_INFO.W_FREQPSC3]));
		    str = str + strMsg;

		    // Active-set entry 0 comes from offsets 34–35. Entries 1 and 2 below read 58–61, the
		    // bytes appended after the GSM group.
		    strMsg = String.Format("WCDMA Act Set[0]: {0}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.W_ACTSET0] << 8) | (m_DataInfo.lpData[(int) ST_INFO.W_ACTSET1]));
		    str = str + strMsg;

		    strMsg = String.Format("WCDMA Act Set[1]: {0}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.W_ACTSET2] << 8) | (m_DataInfo.lpData[(int) ST_INFO.W_ACTSET3]));
		    str = str + strMsg;

		    strMsg = String.Format("WCDMA Act Set[2]: {0}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.W_ACTSET4] << 8) | (m_DataInfo.lpData[(int) ST_INFO.W_ACTSET5]));
		    str = str + strMsg;

		    // RSCP is a magnitude printed with a minus. ECIO on the next line gets no sign added.
		    strMsg = String.Format("WCDMA RSCP: -{0}\r\n", (m_DataInfo.lpData[(int) ST_INFO.W_RSCP0] << 8 | m_DataInfo.lpData[(int) ST_INFO.W_RSCP1]));
		    str = str + strMsg;

		    strMsg = String.Format("WCDMA ECIO: {0}\r\n", (m_DataInfo.lpData[(int) ST_INFO.W_ECIO0] << 8 | m_DataInfo.lpData[(int) ST_INFO.W_ECIO1]));
		    str = str + strMsg;

		    // Both values come from the four W_SSECIO bytes: 40–41 are printed with a minus before
		    // the slash, and 42–43 after it.
		    strMsg = String.Format("WCDMA RSSI/SSECIO: -{0}/{1}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.W_SSECIO0] << 8 | m_DataInfo.lpData[(int) ST_INFO.W_SSECIO1]),
				    (m_DataInfo.lpData[(int) ST_INFO.W_SSECIO2] << 8 | m_DataInfo.lpData[(int) ST_INFO.W_SSECIO3]));
		    str = str + strMsg;

		    // RX and TX as two 16-bit values, from 44–45 and 46–47.
		    strMsg = String.Format("WCDMA RX/TX: {0}/{1}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.W_RXTX0] << 8 | m_DataInfo.lpData[(int) ST_INFO.W_RXTX1]),
				    (m_DataInfo.lpData[(int) ST_INFO.W_RXTX2] << 8 | m_DataInfo.lpData[(int) ST_INFO.W_RXTX3]));
		    str = str + strMsg;
		    str = str + "\r\n" ;

		    // Only ARFCN (48–49) and RSSI (50–51) are printed from the GSM group; RSSI gets the
		    // same leading minus as the WCDMA values.
		    strMsg = String.Format("GSM ARFCN: {0}\r\n", (m_DataInfo.lpData[(int) ST_INFO.G_ARFCN0] << 8 | m_DataInfo.lpData[(int) ST_INFO.G_ARFCN1]));
		    str = str + strMsg;

		    strMsg = String.Format("GSM RSSI: -{0}\r\n", 
				    (m_DataInfo.lpData[(int) ST_INFO.G_RSSI0] << 8 | m_DataInfo.lpData[(int) ST_INFO.G_RSSI1]));
		    str = str + strMsg;

            // The whole text is assigned only at the end, so a throw partway through leaves the
            // previous result in place.
            m_strResult = str;

            return 1;
        }

        /// <summary>
        /// Builds the NAS text in order: MM lines, GMM lines with an attach or detach section,
        /// network and PDP type info, identities, then PDP and RABM states. It reads offsets up to
        /// 51, so lpData needs 52 bytes.
        /// </summary>
        int GetNASString()
        {
		    String str = "";
		    string strMsg;

		    int iTemp = 0;

			// MM state codes are sparse (0, 3, 5–7, 9, 10, 13–15, 17–23, 25). Gaps such as 1 or 8
			// fall to READ ERROR text in GetNASMMState.
			strMsg = String.Format("MM State: {0}\r\n", GetNASMMState(m_DataInfo.lpData[(int) NAS_INFO.MM]));
		    str = str + strMsg;

			strMsg = String.Format("MM Sub State: {0}\r\n", GetNASMMSubState(m_DataInfo.lpData[(int) NAS_INFO.MMSUB]));
		    str = str + strMsg;

			// Dual mode, reject cause and attempt counter are raw bytes, printed in decimal
			// without a lookup.
			strMsg = String.Format("Dual Mode: {0}\r\n", m_DataInfo.lpData[(int) NAS_INFO.DUALMODE]);
		    str = str + strMsg;

		    // Four-byte big-endian timer printed in decimal: 0x00,0x00,0x01,0x2C gives 300. A
		    // first byte of 0x80 or more makes the value negative.
		    iTemp = (m_DataInfo.lpData[(int) NAS_INFO.MMT3212_0] << 24 | m_DataInfo.lpData[(int) NAS_INFO.MMT3212_1] << 16 | m_DataInfo.lpData[(int) NAS_INFO.MMT3212_2] << 8 | m_DataInfo.lpData[(int) NAS_INFO.MMT3212_3]);
			strMsg = String.Format("MM T3212: {0}\r\n", iTemp);
		    str = str + strMsg;

			strMsg = String.Format("MMRejCau: {0}\r\n", m_DataInfo.lpData[(int) NAS_INFO.MMREJECTCAU]);
		    str = str + strMsg;

			strMsg = String.Format("AttempCtr: {0}\r\n", m_DataInfo.lpData[(int) NAS_INFO.ATTEMPCTR]);
		    str = str + strMsg;

			// SIM state goes through GetNASSIMState, which names codes 0–4.
			strMsg = String.Format("SIM State: {0}\r\n", GetNASSIMState(m_DataInfo.lpData[(int) NAS_INFO.SIMST]));
		    str = str + strMsg;

		    str = str + "\r\n" ;

			strMsg = String.Format("GMM State: {0}\r\n", GetNASGMMState(m_DataInfo.lpData[(int) NAS_INFO.GMMSTATE]));
		    str = str + strMsg;

			strMsg = String.Format("GMM Sub State: {0}\r\n", GetNASGMMSubState(m_DataInfo.lpData[(int) NAS_INFO.GMMSUBST]));
		    str = str + strMsg;

            iTemp = (m_DataInfo.lpData[(int)NAS_INFO.T3312_0] << 24 | m_DataInfo.lpData[(int)NAS_INFO.T3312_1] << 16 | m_DataInfo.lpData[(int)NAS_INFO.T3312_2] << 8 | m_DataInfo.lpData[(int)NAS_INFO.T3312_3]);
			strMsg = String.Format("T3312: {0}\r\n", iTemp);
		    str = str + strMsg;

			strMsg = String.Format("GMMRejCau: {0}\r\n", m_DataInfo.lpData[(int) NAS_INFO.GMMREJCAU]);
		    str = str + strMsg;

			strMsg = String.Format("GMMATmCtr: {0}\r\n", m_DataInfo.lpData[(int) NAS_INFO.GMMATMCTR]);
		    str = str + strMsg;

			strMsg = String.Format("GMM MT type: {0}\r\n", m_DataInfo.lpData[(int) NAS_INFO.GMMMTTYPE]);
		    str = str + strMsg;

			strMsg = String.Format("GMM MT cause: {0}\r\n", m_DataInfo.lpData[(int) NAS_INFO.GMMMTCAUSE]);
		    str = str + strMsg;

            // Only a value of exactly 1 shows the attach section. 0 or any other value, including
            // an all-zero buffer, falls to the detach section and decodes DET_type instead.
            if (m_DataInfo.lpData[(int)NAS_INFO.ATT_DET] == 1)
            {
                strMsg = String.Format("[Attach]\r\n");
                str = str + strMsg;

                // Attach types 1–3 map to names, 255 prints "Invalid yet", and anything else
                // prints READ ERROR text.
                strMsg = String.Format("TYPE : {0}\r\n", GetNAS_ATT_Value(m_DataInfo.lpData[(int)NAS_INFO.ATT_type]));
                str = str + strMsg;
            }
            else
            {
                strMsg = String.Format("[Detach]\r\n");
                str = str + strMsg;

                strMsg = String.Format("TYPE : {0}\r\n", GetNAS_DET_Value(m_DataInfo.lpData[(int)NAS_INFO.DET_type]));
                str = str + strMsg;
            }

            

		    str = str + "\r\n" ;

		    // CN info, operation mode, service domain and PDP type each go through their own
		    // lookup, with READ ERROR text for codes outside their tables.
		    strMsg = String.Format("CN info: {0}\r\n", GetNASCNinfo(m_DataInfo.lpData[(int) NAS_INFO.CNINFO]));
		    str = str + strMsg;

		    strMsg = String.Format("NetOpMode: {0}\r\n", GetNASNetOp(m_DataInfo.lpData[(int) NAS_INFO.NETOPMODE]));
		    str = str + strMsg;

		    strMsg = String.Format("Srv Domain: {0}\r\n", GetNASSrvDomain(m_DataInfo.lpData[(int) NAS_INFO.SRVDOMAIN]));
		    str = str + strMsg;

		    strMsg = String.Format("PDP Type: {0}\r\n", GetNASPDPType(m_DataInfo.lpData[(int) NAS_INFO.PDPTYPE]));
		    str = str + strMsg;

		    // Each byte is printed separately as two lowercase hex digits, so leading zeros stay:
		    // 0x01,0x23,0x45 prints 0x012345. GetSTString, by contrast, prints PLMN unpadded.
		    strMsg = String.Format("PLMN ID: 0x{0:x2}{1:x2}{2:x2}\r\n", m_DataInfo.lpData[(int) NAS_INFO.PLMNID_0], m_DataInfo.lpData[(int) NAS_INFO.PLMNID_1], m_DataInfo.lpData[(int) NAS_INFO.PLMNID_2]);
		    str = str + strMsg;

		    // LAC is printed as two padded hex bytes and RAC as one, e.g. LAC 0x00,0x7F prints
		    // 0x007f.
		    strMsg = String.Format("LAC: 0x{0:x2}{1:x2}\r\n", m_DataInfo.lpData[(int) NAS_INFO.N_LAC_0], m_DataInfo.lpData[(int) NAS_INFO.N_LAC_1]);
		    str = str + strMsg;

		    strMsg = String.Format("RAC: 0x{0:x2}\r\n", m_DataInfo.lpData[(int) NAS_INFO.N_RAC]);
		    str = str + strMsg;

		    // The first IMSI byte uses {0:x1}, a minimum of one digit, and the rest use x2. A
		    // first byte of 0x08 prints as 8, giving 15 hex digits; 0x48 prints as 48, giving 16.
		    strMsg = String.Format("IMSI: 0x{0:x1}{1:x2}{2:x2}{3:x2}{4:x2}{5:x2}{6:x2}{7:x2}\r\n", 
				    m_DataInfo.lpData[(int) NAS_INFO.IMSI_0], 
				    m_DataInfo.lpData[(int) NAS_INFO.IMSI_1], 
				    m_DataInfo.lpData[(int) NAS_INFO.IMSI_2], 
				    m_DataInfo.lpData[(int) NAS_INFO.IMSI_3], 
				    m_DataInfo.lpData[(int) NAS_INFO.IMSI_4], 
				    m_DataInfo.lpData[(int) NAS_INFO.IMSI_5], 
				    m_DataInfo.lpData[(int) NAS_INFO.IMSI_6], 
				    m_DataInfo.lpData[(int) NAS_INFO.IMSI_7]);
		    str = str + strMsg;

		    // TMSI and PTMSI print as four padded hex bytes, e.g. 0x0A,0x00,0x00,0x01 prints
		    // 0x0a000001.
		    strMsg = String.Format("TMSI: 0x{0:x2}{1:x2}{2:x2}{3:x2}\r\n", 
				    m_DataInfo.lpData[(int) NAS_INFO.TMSI_0], m_DataInfo.lpData[(int) NAS_INFO.TMSI_1], m_DataInfo.lpData[(int) NAS_INFO.TMSI_2], m_DataInfo.lpData[(int) NAS_INFO.TMSI_3]);
		    str = str + strMsg;

		    strMsg = String.Format("PTMSI: 0x{0:x2}{1:x2}{2:x2}{3:x2}\r\n", 
				    m_DataInfo.lpData[(int) NAS_INFO.PTMSI_0], m_DataInfo.lpData[(int) NAS_INFO.PTMSI_1], m_DataInfo.lpData[(int) NAS_INFO.PTMSI_2], m_DataInfo.lpData[(int) NAS_INFO.PTMSI_3]);
		    str = str + strMsg;

		    str = str + "\r\n" ;

		    // PDP context, PDP and RABM states are each mapped through their own table.
		    strMsg = String.Format("PDPConSt: {0}\r\n", GetNASPDPConSt(m_DataInfo.lpData[(int) NAS_INFO.PDPCONST]));
		    str = str + strMsg;

		    strMsg = String.Format("PDP St: {0}\r\n", GetNASPDPSt(m_DataInfo.lpData[(int) NAS_INFO.PDPST]));
		    str = str + strMsg;

		    strMsg = String.Format("RABM St: {0}\r\n", GetNASRABMSt(m_DataInfo.lpData[(int) NAS_INFO.RABMST]));
		    str = str + strMsg;

            m_strResult = str;

		    return 1;
        }


        //***********************************************************************
        //***********************************************************************

	    int GetGSMString()
        {
		    // Builds the GSM text in bracketed sections: serving cell, a neighbour table,
		    // reselection, CCCH, dedicated channel, after- and before-time channel, RR cause,
		    // timers and power levels. It reads offsets up to 151, so lpData needs 152 bytes.
		    String str = "";
		    String strMsg;

            str = str + "[Scell Info]\r\n";


		    // PLMN is one 24-bit number in unpadded lowercase hex, so 0x01,0x23,0x45 prints
		    // 0x12345.
		    strMsg = String.Format("PLMN: 0x{0:x}\r\n", (m_DataInfo.lpData[(int) GSM_INFO.G_PLMN0] << 16 | m_DataInfo.lpData[(int) GSM_INFO.G_PLMN1] << 8 | m_DataInfo.lpData[(int) GSM_INFO.G_PLMN2]));
		    str = str + strMsg;

		    // Ends with a space, not CRLF, so LAC and ARFCN share a line, e.g. "LAC: 0x1a2b ARFCN:
		    // 62".
		    strMsg = String.Format("LAC: 0x{0:x} ", (m_DataInfo.lpData[(int) GSM_INFO.G_LAC0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.G_LAC1]));
		    str = str + strMsg;

		    int iTemp = (m_DataInfo.lpData[(int) GSM_INFO.GSM_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.GSM_ARFCN1]);
		    strMsg = String.Format("ARFCN: {0}\r\n", iTemp);
		    str = str + strMsg;

		    // NCC and BCC are separate bytes, printed in decimal with a slash between them.
		    strMsg = String.Format("BSIC (NCC/BCC): {0}/{1}\r\n", m_DataInfo.lpData[(int) GSM_INFO.BSIC0], m_DataInfo.lpData[(int) GSM_INFO.BSIC1]);
		    str = str + strMsg;

		    // C1 and C2 are 4-byte big-endian values that can be negative: 0xFF,0xFF,0xFF,0xFB
		    // gives -5. Both end with a space, so C1, C2 and RXLEV share one line.
		    strMsg = String.Format("C1: {0} ", (m_DataInfo.lpData[(int) GSM_INFO.C1_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.C1_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.C1_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.C1_3]));
		    str = str + strMsg;

		    strMsg = String.Format("C2: {0} ", (m_DataInfo.lpData[(int) GSM_INFO.C2_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.C2_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.C2_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.C2_3]));
		    str = str + strMsg;

		    strMsg = String.Format("RXLEV: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.RXLEV]);
		    str = str + strMsg;

		    // The SI2bis and SI2ter indicator bytes share a line, the first ending in a space.
		    strMsg = String.Format("SI2BisIND: {0} ", m_DataInfo.lpData[(int) GSM_INFO.SI2BISIND]);
		    str = str + strMsg;

		    strMsg = String.Format("SI2TerIND: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.SI2TERIND]);
		    str = str + strMsg;

		    // The T3212 value is four bytes big-endian, printed in decimal.
		    strMsg = String.Format("T3212_v: {0}\r\n", (m_DataInfo.lpData[(int) GSM_INFO.T3212V0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.T3212V1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.T3212V2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.T3212V3]));
		    str = str + strMsg;

		    // MSCR ends with ", " so SGSNR follows on the same line.
		    strMsg = String.Format("MSCR: {0}, ", m_DataInfo.lpData[(int) GSM_INFO.MSCR]);
		    str = str + strMsg;

		    strMsg = String.Format("SGSNR: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.SGSNR]);
		    str = str + strMsg;
		    str = str + "\r\n" ;

            // Header for rows of four columns; the three leading spaces sit over the row labels S
            // and n1..n6.
            str = str + "[Ncell Info in GSM]\r\n   Arfcn Rxlev c1 c2\r\n";

		    // Serving row from offsets 26–36: ARFCN and RXLEV, then signed 32-bit C1 and C2. The
		    // same four temporaries are reused for every row below.
		    iTemp = (m_DataInfo.lpData[(int) GSM_INFO.S_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.S_ARFCN1]);
		    int iTemp2 = m_DataInfo.lpData[(int) GSM_INFO.S_RXLEV];
		    int iTemp3 = m_DataInfo.lpData[(int) GSM_INFO.S_C1_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.S_C1_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.S_C1_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.S_C1_3];
		    int iTemp4 = m_DataInfo.lpData[(int) GSM_INFO.S_C2_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.S_C2_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.S_C2_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.S_C2_3];
		    strMsg = String.Format("S: {0} {1} {2} {3}\r\n", iTemp, iTemp2, iTemp3, iTemp4);
		    str = str + strMsg;

		    // Neighbour rows repeat the decode in 11-byte steps: n1 at 37, n2 at 48, and so on up
		    // to n6 at 92. A row of all-zero bytes prints "n1: 0 0 0 0".
		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.N1_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N1_ARFCN1];
		    iTemp2 = m_DataInfo.lpData[(int) GSM_INFO.N1_RXLEV] ;
		    iTemp3 = m_DataInfo.lpData[(int) GSM_INFO.N1_C1_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N1_C1_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N1_C1_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N1_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GSM_INFO.N1_C2_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N1_C2_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N1_C2_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N1_C2_3];
		    strMsg = String.Format("n1: {0} {1} {2} {3}\r\n", iTemp, iTemp2, iTemp3, iTemp4);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.N2_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N2_ARFCN1];
		    iTemp2 = m_DataInfo.lpData[(int) GSM_INFO.N2_RXLEV];
		    iTemp3 = m_DataInfo.lpData[(int) GSM_INFO.N2_C1_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N2_C1_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N2_C1_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N2_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GSM_INFO.N2_C2_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N2_C2_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N2_C2_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N2_C2_3];
		    strMsg = String.Format("n2: {0} {1} {2} {3}\r\n", iTemp, iTemp2, iTemp3, iTemp4);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.N3_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N3_ARFCN1];
		    iTemp2 = m_DataInfo.lpData[(int) GSM_INFO.N3_RXLEV];
		    iTemp3 = m_DataInfo.lpData[(int) GSM_INFO.N3_C1_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N3_C1_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N3_C1_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N3_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GSM_INFO.N3_C2_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N3_C2_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N3_C2_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N3_C2_3];
		    strMsg = String.Format("n3: {0} {1} {2} {3}\r\n", iTemp, iTemp2, iTemp3, iTemp4);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.N4_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N4_ARFCN1];
		    iTemp2 = m_DataInfo.lpData[(int) GSM_INFO.N4_RXLEV];
		    iTemp3 = m_DataInfo.lpData[(int) GSM_INFO.N4_C1_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N4_C1_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N4_C1_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N4_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GSM_INFO.N4_C2_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N4_C2_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N4_C2_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N4_C2_3];
		    strMsg = String.Format("n4: {0} {1} {2} {3}\r\n", iTemp, iTemp2, iTemp3, iTemp4);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.N5_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N5_ARFCN1];
		    iTemp2 = m_DataInfo.lpData[(int) GSM_INFO.N5_RXLEV];
		    iTemp3 = m_DataInfo.lpData[(int) GSM_INFO.N5_C1_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N5_C1_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N5_C1_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N5_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GSM_INFO.N5_C2_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N5_C2_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N5_C2_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N5_C2_3];
		    strMsg = String.Format("n5: {0} {1} {2} {3}\r\n", iTemp, iTemp2, iTemp3, iTemp4);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.N6_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N6_ARFCN1];
		    iTemp2 = m_DataInfo.lpData[(int) GSM_INFO.N6_RXLEV];
		    iTemp3 = m_DataInfo.lpData[(int) GSM_INFO.N6_C1_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N6_C1_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N6_C1_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N6_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GSM_INFO.N6_C2_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.N6_C2_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.N6_C2_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.N6_C2_3];
		    strMsg = String.Format("n6: {0} {1} {2} {3}\r\n", iTemp, iTemp2, iTemp3, iTemp4);
		    str = str + strMsg;
		    str = str + "\r\n" ;

            // Reselection data for the serving cell: ARFCN, RXLEV, C1 and the two 4-byte DSC
            // values, each decoded like the row fields above.
            str = str + "[Cell Resel Info]\r\n";


		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.SCELL_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.SCELL_ARFCN1];
		    strMsg = String.Format("Scell Arfcn: {0}\r\n", iTemp);
		    str = str + strMsg;

		    strMsg = String.Format("Scell RxLev: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.SCELL_RXLEV]);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.SCELL_C1_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.SCELL_C1_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.SCELL_C1_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.SCELL_C1_3];
		    strMsg = String.Format("Scell C1: {0}\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.SCELL_DSCINIT0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.SCELL_DSCINIT1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.SCELL_DSCINIT2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.SCELL_DSCINIT3];
		    strMsg = String.Format("DSC Init: {0}\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.SCELL_DSCVAL0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.SCELL_DSCVAL1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.SCELL_DSCVAL2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.SCELL_DSCVAL3];
		    strMsg = String.Format("DSC Value: {0}\r\n", iTemp);
		    str = str + strMsg;

		    // RLT max and counter are single bytes printed as stored.
		    strMsg = String.Format("RLT Max: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.SCELL_RLT]);
		    str = str + strMsg;

		    strMsg = String.Format("RLT Counter: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.SCELL_RLTCNT]);
		    str = str + strMsg;
		    str = str + "\r\n" ;

            str = str + "[CCCH Info]\r\n" ;

		    // CCCH configuration bytes are printed raw, one per line, under their own section
		    // header.
		    strMsg = String.Format("CCCH Conf: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.CCCH_CONF]);
		    str = str + strMsg;

		    strMsg = String.Format("AG_BLK_RES: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.AG_BLK_RES]);
		    str = str + strMsg;

		    strMsg = String.Format("PA_MFRMS: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.PA_MFRMS]);
		    str = str + strMsg;
		    str = str + "\r\n" ;

            str = str + "[Dedicated Info-1]\r\n" ;

		    // Channel mode goes through GetGSMChMode, and codes outside its eight constants show
		    // READ ERROR text. Ciphering goes through GetGSMCipher, where 255 has its own label.
		    strMsg = String.Format("Channel Mode: {0}\r\n", GetGSMChMode(m_DataInfo.lpData[(int) GSM_INFO.CHMODE]));
		    str = str + strMsg;

		    strMsg = String.Format("TimingAdvance: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.TIMEADV]);
		    str = str + strMsg;

		    strMsg = String.Format("Ciphering: {0}\r\n", GetGSMCipher(m_DataInfo.lpData[(int) GSM_INFO.CIPHERING]));
		    str = str + strMsg;
		    str = str + "\r\n";

            str = str + "[After Time]\r\n" ;

		    strMsg = String.Format("Chan Type: {0}\r\n", GetGSMAfChType(m_DataInfo.lpData[(int) GSM_INFO.AT_CHANTYPE]));
		    str = str + strMsg;

		    strMsg = String.Format("TimeSlot Num: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.AT_SLOTNUM]);
		    str = str + strMsg;

		    // Reused for the after-time hopping text here and for the before-time slot and hopping
		    // lines below.
		    string strTemp = "";

		    // After-time hopping byte: 0 prints FALSE, 1 prints TRUE, and anything else prints
		    // READ ERROR text. Unlike the before-time byte, 0xff has no special label here.
		    if ( m_DataInfo.lpData[(int) GSM_INFO.AT_NONHOP] == 0)
			    strTemp = "FALSE";
		    else if ( m_DataInfo.lpData[(int) GSM_INFO.AT_NONHOP] == 1)
			    strTemp = "TRUE";
		    else
				strTemp = String.Format("READ ERROR value={0}", m_DataInfo.lpData[(int) GSM_INFO.AT_NONHOP]);

		    strMsg = String.Format("Hopping: {0}\r\n", strTemp);
		    str = str + strMsg;

		    // The after-time ARFCN comes from two bytes at 129–130 and is always printed, unlike
		    // the before-time ARFCN below.
		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.AT_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.AT_ARFCN1];
		    strMsg = String.Format("ARFCN: {0}\r\n", iTemp);
		    str = str + strMsg;

		    str = str + "\r\n" ;

            str = str + "[Before Time]\r\n" ;

		    // The before-time channel type goes through GetGSMBfChType, which treats 0xff as not
		    // available; GetGSMAfChType does not.
		    strMsg = String.Format("Chan Type: {0}\r\n", GetGSMBfChType(m_DataInfo.lpData[(int) GSM_INFO.BT_CHANTYPE]));
		    str = str + strMsg;

		    // Slot 0xff means no value. Any other byte is printed as a number.
		    if ( m_DataInfo.lpData[(int) GSM_INFO.BT_SLOTNUM] == 0xff )
				strTemp = String.Format("TimeSlot Num: Not Available\r\n");
		    else
			    strTemp = String.Format("TimeSlot Num: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.BT_SLOTNUM]);
		    str = str + strTemp;

		    // Same decode as the after-time check, plus 0xff, which prints Not Available.
		    if ( m_DataInfo.lpData[(int) GSM_INFO.BT_NONHOP] == 0 )
			    strTemp = "FALSE";
		    else if ( m_DataInfo.lpData[(int) GSM_INFO.BT_NONHOP] == 1)
			    strTemp = "TRUE";
		    else if ( m_DataInfo.lpData[(int) GSM_INFO.BT_NONHOP] == 0xff)
			    strTemp = "Not Available";
		    else
				strTemp = String.Format("READ ERROR value={0}", m_DataInfo.lpData[(int) GSM_INFO.BT_NONHOP]);

		    strMsg = String.Format("Hopping: {0}\r\n", strTemp);
		    str = str + strMsg;

		    // The ARFCN is hidden only when all three before-time bytes are 0xff. If just one or
		    // two of them are 0xff, the ARFCN bytes are still decoded and printed.
		    if ( m_DataInfo.lpData[(int) GSM_INFO.BT_CHANTYPE] == 0xff && 
			    m_DataInfo.lpData[(int) GSM_INFO.BT_SLOTNUM] == 0xff && 
			    m_DataInfo.lpData[(int) GSM_INFO.BT_NONHOP] == 0xff )
		   {
				strMsg = String.Format("ARFCN: Not Available\r\n");
			    str = str + strMsg;
		    }
		    else
		    {
			    iTemp = (m_DataInfo.lpData[(int) GSM_INFO.BT_ARFCN0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.BT_ARFCN1]);
			    strMsg = String.Format("ARFCN: {0}\r\n", iTemp);
			    str = str + strMsg;
		    }
		    str = str + "\r\n" ;

            str = str + "[RR Cause]\r\n" ;

		    // RR release cause and RR counter are raw bytes printed in decimal.
		    strMsg = String.Format("RR Release Cause: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.RR_RELCAUSE]);
		    str = str + strMsg;

		    strMsg = String.Format("RR Counter: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.RR_COUNTER]);
		    str = str + strMsg;
		    str = str + "\r\n" ;

            str = str + "[RR Timer]\r\n" ;

		    // T3126 is the only 4-byte RR timer, at 138–141.
		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.RR_T3126_0] << 24 | m_DataInfo.lpData[(int) GSM_INFO.RR_T3126_1] << 16 | m_DataInfo.lpData[(int) GSM_INFO.RR_T3126_2] << 8 | m_DataInfo.lpData[(int) GSM_INFO.RR_T3126_3];
		    strMsg = String.Format("T3126: {0}\r\n", iTemp);
		    str = str + strMsg;
		    str = str + "\r\n" ;

            str = str + "[RLC UL Timer]\r\n" ;

		    // The single-byte RLC timers T3164, T3166 and T3190 print their raw value.
		    strMsg = String.Format("T3164: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.RR_T3164]);
		    str = str + strMsg;

		    strMsg = String.Format("T3166: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.RR_T3166]);
		    str = str + strMsg;
		    str = str + "\r\n" ;

            str = str + "[RLC DL Timer]\r\n" ;

		    strMsg = String.Format("T3190: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.RR_T3190]);
		    str = str + strMsg;

		    // T3192 is two bytes big-endian: 0x01,0xF4 gives 500.
		    iTemp = m_DataInfo.lpData[(int) GSM_INFO.RR_T3192_0] << 8 | m_DataInfo.lpData[(int) GSM_INFO.RR_T3192_1];
		    strMsg = String.Format("T3192: {0}\r\n", iTemp);
		    str = str + strMsg;
		    str = str + "\r\n" ;
		    // The Rx and Tx power items are single bytes printed in decimal, under one section
		    // with two sub-headings.
		    str = str + "[PowerLevel Info]\r\nRx Info\r\n" ;

		    strMsg = String.Format("RxLevel Full: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.RXLEV_FULL]);
		    str = str + strMsg;

		    strMsg = String.Format("RxLevel Sub: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.RXLEV_SUB]);
		    str = str + strMsg;

		    strMsg = String.Format("RxQual Full: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.RXQUAL_FULL]);
		    str = str + strMsg;

		    strMsg = String.Format("RxQual Sub: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.RXQUAL_SUB]);
		    str = str + strMsg;
            str = str + "Tx Info\r\n";

		    strMsg = String.Format("Tx Power Level: {0}\r\n", m_DataInfo.lpData[(int) GSM_INFO.TXPWR_LEV]);
		    str = str + strMsg;

            m_strResult = str;

            return 1;
        }




	    /// <summary>
	    /// Builds the GPRS text: PBCCH/PCCCH values, then a five-column table for the serving cell
	    /// and six neighbours. When SYS_GSM is 1 it adds the NC mode and the coding scheme line. It
	    /// reads offsets up to 114, so lpData needs 115 bytes.
	    /// </summary>
	    int GetGPRSString()
        {
		    String str = "";
		    String strMsg;

            str = str + "[PBCCH_PCCCH Info]\r\n";

		    strMsg = String.Format("PCCCH_REL: {0}\r\n", m_DataInfo.lpData[(int) GPRS_INFO.PCCCH_REL]);
		    str = str + strMsg;

		    // The PBCCH block count is two bytes big-endian; PCCCH_REL and PRACH_BLKS are single
		    // bytes.
		    int iTemp = (m_DataInfo.lpData[(int) GPRS_INFO.PBCCH_BLKS_0] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.PBCCH_BLKS_1]);
		    strMsg = String.Format("PBCCH_BLKS: {0}\r\n", iTemp);
		    str = str + strMsg;

		    strMsg = String.Format("PRACH_BLKS: {0}\r\n", m_DataInfo.lpData[(int) GPRS_INFO.PRACH_BLKS]);
		    str = str + strMsg;
		    str = str + "\r\n";

            // Header for rows of five columns, labelled S and n1..n6.
            str = str + "[Ncell Info in GPRS]\r\n   arfcn rx c1 c31 c32\r\n" ;

		    // Serving row from 4–18: ARFCN and RX, then signed 32-bit C1, C31 and C32. The
		    // neighbour rows follow the same pattern in 15-byte steps.
		    iTemp = (m_DataInfo.lpData[(int) GPRS_INFO.GS_ARFCN_0] << 8) | (m_DataInfo.lpData[(int) GPRS_INFO.GS_ARFCN_1]);
		    int iTemp2 = m_DataInfo.lpData[(int) GPRS_INFO.GS_RX];
		    int iTemp3 = m_DataInfo.lpData[(int) GPRS_INFO.GS_C1_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GS_C1_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GS_C1_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GS_C1_3];
		    int iTemp4 = m_DataInfo.lpData[(int) GPRS_INFO.GS_C31_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GS_C31_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GS_C31_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GS_C31_3];
		    int iTemp5 = m_DataInfo.lpData[(int) GPRS_INFO.GS_C32_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GS_C32_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GS_C32_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GS_C32_3];
		    strMsg = String.Format("S: {0} {1} {2} {3} {4}\r\n", iTemp, iTemp2, iTemp3, iTemp4, iTemp5);
		    str = str + strMsg;

		    iTemp = (m_DataInfo.lpData[(int) GPRS_INFO.GN1_ARFCN_0] << 8) | (m_DataInfo.lpData[(int) GPRS_INFO.GN1_ARFCN_1]);
		    iTemp2 = m_DataInfo.lpData[(int) GPRS_INFO.GN1_RX];
		    iTemp3 = m_DataInfo.lpData[(int) GPRS_INFO.GN1_C1_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN1_C1_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN1_C1_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN1_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GPRS_INFO.GN1_C31_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN1_C31_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN1_C31_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN1_C31_3];
		    iTemp5 = m_DataInfo.lpData[(int) GPRS_INFO.GN1_C32_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN1_C32_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN1_C32_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN1_C32_3];
		    strMsg = String.Format("n1: {0} {1} {2} {3} {4}\r\n", iTemp, iTemp2, iTemp3, iTemp4, iTemp5);
		    str = str + strMsg;

		    iTemp = (m_DataInfo.lpData[(int) GPRS_INFO.GN2_ARFCN_0] << 8) | (m_DataInfo.lpData[(int) GPRS_INFO.GN2_ARFCN_1]);
		    iTemp2 = m_DataInfo.lpData[(int) GPRS_INFO.GN2_RX];
		    iTemp3 = m_DataInfo.lpData[(int) GPRS_INFO.GN2_C1_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN2_C1_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN2_C1_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN2_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GPRS_INFO.GN2_C31_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN2_C31_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN2_C31_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN2_C31_3];
		    iTemp5 = m_DataInfo.lpData[(int) GPRS_INFO.GN2_C32_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN2_C32_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN2_C32_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN2_C32_3];
		    strMsg = String.Format("n2: {0} {1} {2} {3} {4}\r\n", iTemp, iTemp2, iTemp3, iTemp4, iTemp5);
		    str = str + strMsg;

		    iTemp = (m_DataInfo.lpData[(int) GPRS_INFO.GN3_ARFCN_0] << 8) | (m_DataInfo.lpData[(int) GPRS_INFO.GN3_ARFCN_1]);
		    iTemp2 = m_DataInfo.lpData[(int) GPRS_INFO.GN3_RX];
		    iTemp3 = m_DataInfo.lpData[(int) GPRS_INFO.GN3_C1_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN3_C1_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN3_C1_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN3_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GPRS_INFO.GN3_C31_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN3_C31_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN3_C31_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN3_C31_3];
		    iTemp5 = m_DataInfo.lpData[(int) GPRS_INFO.GN3_C32_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN3_C32_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN3_C32_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN3_C32_3];
		    strMsg = String.Format("n3: {0} {1} {2} {3} {4}\r\n", iTemp, iTemp2, iTemp3, iTemp4, iTemp5);
		    str = str + strMsg;

		    iTemp = (m_DataInfo.lpData[(int) GPRS_INFO.GN4_ARFCN_0] << 8) | (m_DataInfo.lpData[(int) GPRS_INFO.GN4_ARFCN_1]);
		    iTemp2 = m_DataInfo.lpData[(int) GPRS_INFO.GN4_RX];
		    iTemp3 = m_DataInfo.lpData[(int) GPRS_INFO.GN4_C1_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN4_C1_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN4_C1_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN4_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GPRS_INFO.GN4_C31_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN4_C31_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN4_C31_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN4_C31_3];
		    iTemp5 = m_DataInfo.lpData[(int) GPRS_INFO.GN4_C32_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN4_C32_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN4_C32_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN4_C32_3];
		    strMsg = String.Format("n4: {0} {1} {2} {3} {4}\r\n", iTemp, iTemp2, iTemp3, iTemp4, iTemp5);
		    str = str + strMsg;

		    iTemp = (m_DataInfo.lpData[(int) GPRS_INFO.GN5_ARFCN_0] << 8) | (m_DataInfo.lpData[(int) GPRS_INFO.GN5_ARFCN_1]);
		    iTemp2 = m_DataInfo.lpData[(int) GPRS_INFO.GN5_RX];
		    iTemp3 = m_DataInfo.lpData[(int) GPRS_INFO.GN5_C1_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN5_C1_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN5_C1_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN5_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GPRS_INFO.GN5_C31_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN5_C31_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN5_C31_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN5_C31_3];
		    iTemp5 = m_DataInfo.lpData[(int) GPRS_INFO.GN5_C32_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN5_C32_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN5_C32_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN5_C32_3];
		    strMsg = String.Format("n5: {0} {1} {2} {3} {4}\r\n", iTemp, iTemp2, iTemp3, iTemp4, iTemp5);
		    str = str + strMsg;

		    iTemp = (m_DataInfo.lpData[(int) GPRS_INFO.GN6_ARFCN_0] << 8) | (m_DataInfo.lpData[(int) GPRS_INFO.GN6_ARFCN_1]);
		    iTemp2 = m_DataInfo.lpData[(int) GPRS_INFO.GN6_RX];
		    iTemp3 = m_DataInfo.lpData[(int) GPRS_INFO.GN6_C1_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN6_C1_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN6_C1_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN6_C1_3];
		    iTemp4 = m_DataInfo.lpData[(int) GPRS_INFO.GN6_C31_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN6_C31_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN6_C31_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN6_C31_3];
		    iTemp5 = m_DataInfo.lpData[(int) GPRS_INFO.GN6_C32_0] << 24 | m_DataInfo.lpData[(int) GPRS_INFO.GN6_C32_1] << 16 | m_DataInfo.lpData[(int) GPRS_INFO.GN6_C32_2] << 8 | m_DataInfo.lpData[(int) GPRS_INFO.GN6_C32_3];
		    strMsg = String.Format("n6: {0} {1} {2} {3} {4}\r\n", iTemp, iTemp2, iTemp3, iTemp4, iTemp5);
		    str = str + strMsg;

            // Only SYS_GSM == 1 decodes the mode bytes. Any other value prints empty NCmode and CS
            // lines.
            if (m_DataInfo.lpData[(int) GPRS_INFO.SYS_GSM] == 1) 
            {
			    // NC mode goes through GetGPRS_NC_mode_Value; codes above 3 print READ ERROR text.
			    strMsg = String.Format("NCmode : {0}\r\n", GetGPRS_NC_mode_Value(m_DataInfo.lpData[(int) GPRS_INFO.NC_mode])) ;
			    str = str + strMsg;
			    // Cleared because strMsg is appended once more after the if/else. Without this, an
			    // unmatched mode pair would append the NCmode line a second time.
			    strMsg = "";
                // Each TBF mode byte picks the prefix for its direction: 1 gives CS, 2 gives MCS,
                // and 0 leaves that direction out. Example: UL mode 1, DL mode 2, UL_CS 4 and
                // DL_CS 9 print "CS: CS4(U) MCS9(D)". A mode byte above 2 matches no branch, so no
                // CS line is added.
                if (m_DataInfo.lpData[(int)GPRS_INFO.UL_TBF_mode] == 1 && m_DataInfo.lpData[(int)GPRS_INFO.DL_TBF_mode] == 1)
                    strMsg = String.Format("CS: CS{0}(U) CS{1}(D)\r\n", m_DataInfo.lpData[(int)GPRS_INFO.UL_CS], m_DataInfo.lpData[(int)GPRS_INFO.DL_CS]);
                else if ((m_DataInfo.lpData[(int)GPRS_INFO.UL_TBF_mode] == 1) && (m_DataInfo.lpData[(int)GPRS_INFO.DL_TBF_mode] == 2))
                    strMsg = String.Format("CS: CS{0}(U) MCS{1}(D)\r\n", m_DataInfo.lpData[(int)GPRS_INFO.UL_CS], m_DataInfo.lpData[(int)GPRS_INFO.DL_CS]);
                else if ((m_DataInfo.lpData[(int)GPRS_INFO.UL_TBF_mode] == 1) && (m_DataInfo.lpData[(int)GPRS_INFO.DL_TBF_mode] == 0))
                    strMsg = String.Format("CS: CS{0}(U)\r\n", m_DataInfo.lpData[(int)GPRS_INFO.UL_CS]);

                else if ((m_DataInfo.lpData[(int)GPRS_INFO.UL_TBF_mode] == 2) && (m_DataInfo.lpData[(int)GPRS_INFO.DL_TBF_mode] == 1))
                    strMsg = String.Format("CS: MCS{0}(U) CS{1}(D)\r\n", m_DataInfo.lpData[(int)GPRS_INFO.UL_CS], m_DataInfo.lpData[(int)GPRS_INFO.DL_CS]);
                else if ((m_DataInfo.lpData[(int)GPRS_INFO.UL_TBF_mode] == 2) && (m_DataInfo.lpData[(int)GPRS_INFO.DL_TBF_mode] == 2))
                    strMsg = String.Format("CS: MCS{0}(U) MCS{1}(D)\r\n", m_DataInfo.lpData[(int)GPRS_INFO.UL_CS], m_DataInfo.lpData[(int)GPRS_INFO.DL_CS]);
                else if ((m_DataInfo.lpData[(int)GPRS_INFO.UL_TBF_mode] == 2) && (m_DataInfo.lpData[(int)GPRS_INFO.DL_TBF_mode] == 0))
                    strMsg = String.Format("CS: MCS{0}(U)\r\n", m_DataInfo.lpData[(int)GPRS_INFO.UL_CS]);

                else if ((m_DataInfo.lpData[(int)GPRS_INFO.UL_TBF_mode] == 0) && (m_DataInfo.lpData[(int)GPRS_INFO.DL_TBF_mode] == 1))
                    strMsg = String.Format("CS: CS{0}(D)\r\n", m_DataInfo.lpData[(int)GPRS_INFO.DL_CS]);
                else if ((m_DataInfo.lpData[(int)GPRS_INFO.UL_TBF_mode] == 0) && (m_DataInfo.lpData[(int)GPRS_INFO.DL_TBF_mode] == 2))
                    strMsg = String.Format("CS: MCS{0}(D)\r\n", m_DataInfo.lpData[(int)GPRS_INFO.DL_CS]);
                else if ((m_DataInfo.lpData[(int)GPRS_INFO.UL_TBF_mode] == 0) && (m_DataInfo.lpData[(int)GPRS_INFO.DL_TBF_mode] == 0))
                    strMsg = String.Format("CS: \r\n");
            }
            else
            {
			    // When the GSM flag is not 1, both lines are written with empty values. The NCmode
			    // line is appended here and the CS line at the shared append below.
			    strMsg = String.Format("NCmode: \r\n");
			    str = str + strMsg;
			    strMsg = String.Format("CS: \r\n");
            }
            // Shared append for whichever CS text was chosen, which may be empty.
            str = str + strMsg;

            m_strResult = str;

            return 1;
        }


        /// <summary>
        /// Builds the RRC text: state lookups, the version, the serving cell numbers, then the
        /// twelve timers with unit labels. It reads offsets up to 55, so lpData needs 56 bytes.
        /// </summary>
        int GetRRCString()
        {
		    String str = "";
		    String strMsg;

            str = str + "[RRC State]\r\n";


		    // The TASK, CS and MEAS codes each map through their own table; CS has 44 named
		    // states, 0–43.
		    strMsg = String.Format("TASK: {0}\r\n", GetRRCTask(m_DataInfo.lpData[(int) RRC_INFO.TASK]));
		    str = str + strMsg;

		    strMsg = String.Format("CS: {0}\r\n", GetRRCCs(m_DataInfo.lpData[(int) RRC_INFO.CS]));
		    str = str + strMsg;

		    strMsg = String.Format("MEAS: {0}\r\n", GetRRCMeas(m_DataInfo.lpData[(int) RRC_INFO.MEAS]));
		    str = str + strMsg;

		    // Version byte, printed in decimal without a lookup.
		    strMsg = String.Format("RRC Version: {0}\r\n", m_DataInfo.lpData[(int) RRC_INFO.VERSION]);
		    str = str + strMsg;

		    // Serving cell as two 16-bit values from 4–5 and 6–7: bytes 0x27,0x62 and 0x00,0x40
		    // print "Serv Cell: 10082 64".
		    int iTemp = m_DataInfo.lpData[(int) RRC_INFO.SERV_CELL0] << 8 | m_DataInfo.lpData[(int) RRC_INFO.SERV_CELL1];
		    int iTemp2 = m_DataInfo.lpData[(int) RRC_INFO.SERV_CELL2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.SERV_CELL3];

		    strMsg = String.Format("Serv Cell: {0} {1}\r\n", iTemp, iTemp2);
		    str = str + strMsg;
		    str = str + "\r\n";

            str = str + "[RRC Timer Info]\r\n";

		    // Timers are 4-byte big-endian values. The unit text (ms, min or sec) is part of each
		    // label, and the number is printed as stored, with no conversion.
		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T300_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T300_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T300_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T300_3];
		    strMsg = String.Format("T300: {0} ms\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T302_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T302_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T302_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T302_3];
		    strMsg = String.Format("T302: {0} ms\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T304_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T304_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T304_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T304_3];
		    strMsg = String.Format("T304: {0} ms\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T305_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T305_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T305_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T305_3];
		    strMsg = String.Format("T305: {0} min\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T307_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T307_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T307_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T307_3];
		    strMsg = String.Format("T307: {0} sec\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T308_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T308_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T308_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T308_3];
		    strMsg = String.Format("T308: {0} ms\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T312I_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T312I_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T312I_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T312I_3];
		    iTemp2 = m_DataInfo.lpData[(int) RRC_INFO.T312C_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T312C_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T312C_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T312C_3];
		    strMsg = String.Format("T312(i,c): {0} sec, {1} sec\r\n", iTemp, iTemp2);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T313_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T313_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T313_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T313_3];
		    strMsg = String.Format("T313: {0} sec\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T314_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T314_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T314_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T314_3];
		    strMsg = String.Format("T314: {0} sec\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T315_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T315_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T315_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T315_3];
		    strMsg = String.Format("T315: {0} sec\r\n", iTemp);
		    str = str + strMsg;

		    iTemp = m_DataInfo.lpData[(int) RRC_INFO.T316_0] << 24 | m_DataInfo.lpData[(int) RRC_INFO.T316_1] << 16 | m_DataInfo.lpData[(int) RRC_INFO.T316_2] << 8 | m_DataInfo.lpData[(int) RRC_INFO.T316_3];
		    strMsg = String.Format("T316: {0} sec\r\n", iTemp);
		    str = str + strMsg;

            m_strResult = str;

		    return 1;
        }




	    /// <summary>
	    /// Builds the HSDPA text. ACTION, STATUS and CATEGORY are always printed. The identity and
	    /// parameter lines follow only when STATUS is non-zero, so lpData needs 3 bytes when STATUS
	    /// is 0 and 17 otherwise.
	    /// </summary>
	    int GetHSDPAString()
        {
		    string str = "";
		    string strMsg;

            str = str + "[HSDPA Status]\r\n";


		    strMsg = String.Format("ACTION: {0}\r\n", GetHSAction(m_DataInfo.lpData[(int) HSPDA_INFO.ACTION]));
		    str = str + strMsg;

		    // STATUS is decoded here and tested again below. A code that prints as READ ERROR text
		    // (3 or more) still counts as non-zero, so the details are shown for it.
		    strMsg = String.Format("STATUS: {0}\r\n", GetHSStatus(m_DataInfo.lpData[(int)HSPDA_INFO.STATUS]));
		    str = str + strMsg;

            strMsg = String.Format("Category: {0}\r\n", m_DataInfo.lpData[(int)HSPDA_INFO.CATEGORY]);
		    str = str + strMsg;

            // Zero, shown as HSDPA_INACTIVE above, skips everything from HRNTI on, and the text
            // ends after the Category line.
            if (m_DataInfo.lpData[(int)HSPDA_INFO.STATUS] != 0)
            {

                // H-RNTI bytes print as two padded lowercase hex pairs: 0x0A,0x05 prints 0x0a05.
                strMsg = String.Format("HRNTI: 0x{0:x2}{1:x2}\r\n", m_DataInfo.lpData[(int)HSPDA_INFO.HRNTI_0], m_DataInfo.lpData[(int)HSPDA_INFO.HRNTI_1]);
                str = str + strMsg;

                // PSC and the T1 timer are 16-bit big-endian decimal values; the other parameters
                // are single raw bytes.
                strMsg = String.Format("HS PSC: {0}\r\n", (m_DataInfo.lpData[(int)HSPDA_INFO.HSPSC_0] << 8) | m_DataInfo.lpData[(int)HSPDA_INFO.HSPSC_1]);
                str = str + strMsg;

                strMsg = String.Format("# of SCCH: {0}\r\n", m_DataInfo.lpData[(int)HSPDA_INFO.SCCHNUM]);
                str = str + strMsg;
                str = str + "\r\n";

                // The parameter section starts after a blank line and uses the same
                // one-value-per-line format.
                str = str + "[HSDPA Parameters]\r\n";
                strMsg = String.Format("T1 timer: {0}\r\n", (m_DataInfo.lpData[(int)HSPDA_INFO.T1_TIMER_0] << 8 | m_DataInfo.lpData[(int)HSPDA_INFO.T1_TIMER_1]));
                str = str + strMsg;

                strMsg = String.Format("Window size: {0}\r\n", m_DataInfo.lpData[(int)HSPDA_INFO.WINSIZE]);
                str = str + strMsg;

                strMsg = String.Format("CQI feedback cycle: {0}\r\n", m_DataInfo.lpData[(int)HSPDA_INFO.CQI_FBK_CYCLE]);
                str = str + strMsg;

                strMsg = String.Format("CQI rep factor: {0}\r\n", m_DataInfo.lpData[(int)HSPDA_INFO.CQI_REP_FACTOR]);
                str = str + strMsg;

                strMsg = String.Format("delta CQI: {0}\r\n", m_DataInfo.lpData[(int)HSPDA_INFO.DELTA_CQI]);
                str = str + strMsg;

                strMsg = String.Format("delta ACK: {0}\r\n", m_DataInfo.lpData[(int)HSPDA_INFO.DELTA_ACK]);
                str = str + strMsg;

                strMsg = String.Format("delta NACK: {0}\r\n", m_DataInfo.lpData[(int)HSPDA_INFO.DELTA_NACK]);
                str = str + strMsg;

                strMsg = String.Format("ACK-NACK rep factor: {0}\r\n", m_DataInfo.lpData[(int)HSPDA_INFO.ACK_NACK_REQ_FAC]);
                str = str + strMsg;
            }

            m_strResult = str;

		    return 1;
        }

        //***********************************************************************
        //***********************************************************************

        string GetGPRS_NC_mode_Value ( byte dwValue)
        {
		    string str;
            // Names the NC measurement mode from the NC_MEAS_* values 0–3. Other bytes become READ
            // ERROR text.
            switch ((int) dwValue)
            {
		        case NC_MEAS_NC0:
			        str = "NC0";
			        break;
		        case NC_MEAS_NC1:
				    str = "NC1";
				    break;
		        case NC_MEAS_NC2:
				    str = "NC2";
				    break;
		        case NC_MEAS_RESET:
				    str = "RESET";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            // Labels longer than 22 characters get one "\n" inserted at index 22. No label here
            // reaches that length, and neither does READ ERROR text, which is at most 20
            // characters ("READ ERROR value=255").
            if (str.Length > MAX_INFOLEN)
		    {
			    str = str.Insert( MAX_INFOLEN, "\n");
		    }

            return str;
        }

        /// <summary>
        /// Names the attach type: constants 1–3, 255 as "Invalid yet", otherwise READ ERROR text.
        /// The longest label, GPRS_ATTACH_WHILE_IMSI, is exactly 22 characters, so it is not
        /// broken.
        /// </summary>
        string GetNAS_ATT_Value(byte dwValue)
        {
            string str;
            switch ((int)dwValue)
            {
                case GMM_GPRS_ATTACH:
                    str = "GPRS_ATTACH";
                    break;
                case GMM_GPRS_ATTACH_WHILE_IMSI_ATTACHED:
                    str = "GPRS_ATTACH_WHILE_IMSI";
                    break;
                case GMM_COMBINED_GPRS_IMSI_ATTACH:
                    str = "GPRS_COMBINED_ATTACH";
                    break;
                case 255:
                    str = "Invalid yet";
                    break;
                default:
                    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// Detach counterpart of GetNAS_ATT_Value, keyed on the GMM_*_DETACH constants, with the
        /// same 255 and fallback handling.
        /// </summary>
        string GetNAS_DET_Value(byte dwValue)
        {
            string str;
            switch ((int)dwValue)
            {
                case GMM_GPRS_DETACH:
                    str = "GPRS_DETACH";
                    break;
                case GMM_MO_IMSI_DETACH:
                    str = "GMM_MO_IMSI_DETACH";
                    break;
                case GMM_COMBINED_GPRS_IMSI_DETACH:
                    str = "GPRS_COMBINED_DETACH";
                    break;
                case 255:
                    str = "Invalid yet";
                    break;
                default:
                    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }


        /// <summary>
        /// Names a speech frame status. GSM codes 0–3 and AMR codes 4–11 share one table, and GSM 1
        /// and AMR 4 both read SPEECH_GOOD.
        /// </summary>
        string GetAMRSTATUSSTValue( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case QDSP_GSM_SID:
				    str =  "SID";
				    break;
		        case QDSP_GSM_SPEECH_GOOD:
				    str = "SPEECH_GOOD";
				    break;
		        case QDSP_GSM_BFI:
			        str = "BFI";
				    break;
		        case QDSP_GSM_INVALID_SID:
				    str = "INVALID_SID";
				    break;
		        case QDSP_AMR_SPEECH_GOOD:
				    str = "SPEECH_GOOD";
				    break;
		        case QDSP_AMR_SPEECH_DEGRADED:
				    str = "SPEECH_DEG";
				    break;
		        case QDSP_AMR_ONSET:
				    str = "ONSET";
				    break;
		        case QDSP_AMR_SPEECH_BAD:
				    str = "SPEECH_BAD";
				    break;
		        case QDSP_AMR_SID_FIRST:
				    str = "SID_FIRST";
				    break;
		        case QDSP_AMR_SID_UPDATE:
				    str = "SID_UPDATE";
				    break;
		        case QDSP_AMR_SID_BAD:
				    str = "SID_BAD";
				    break;
		        case QDSP_AMR_NO_DATA:
				    str = "NO_DATA";
				    break;
		        default:
		            str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
		    {
			    str = str.Insert( MAX_INFOLEN, "\n");
		    }

            return str ;
        }

        /// <summary>
        /// Names a codec rate. AMR code 7 and GSM enhanced full rate 10 both print 12.2k; codes 11
        /// and above print READ ERROR text.
        /// </summary>
        string GetAMRMODESTValue ( byte dwValue)
        {
		    string str;
            switch ((int) dwValue)
            {
		        case QDSP_AMR_RATE_475:
				    str = "4.75k";
				    break;
		        case QDSP_AMR_RATE_515:
				    str = "5.15k";
				    break;
		        case QDSP_AMR_RATE_590:
				    str = "5.90k";
				    break;
		        case QDSP_AMR_RATE_670:
				    str = "6.70k";
				    break;
		        case QDSP_AMR_RATE_740:
				    str = "7.40k";
				    break;
		        case QDSP_AMR_RATE_795:
				    str = "7.95k";
				    break;
		        case QDSP_AMR_RATE_1020:
				    str = "10.2k";
				    break;
		        case QDSP_AMR_RATE_1220:
				    str = "12.2k";
				    break;
		        case QDSP_GSM_FULL_RATE:
			        str = "13.0k";
				    break;
		        case QDSP_GSM_HALF_RATE:
				    str = "5.6k";
				    break;
		        case QDSP_GSM_ENH_FULL_RATE:
				    str = "12.2k";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);

                    // The width check sits only in the default branch here; the known labels are
                    // at most five characters anyway.
                    if (str.Length > MAX_INFOLEN)
                    {
                        str = str.Insert(MAX_INFOLEN, "\n");
                    }
                    break;
            }

            return str;
        }


        /// <summary>
        /// Names the vocoder mode. IS733 and IS127 both print NONE, while 0, 6, and 9 or above
        /// print READ ERROR text.
        /// </summary>
        string GetSPEECHSTValue ( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case QDSP_VOC_MODE_IS733_V:
				    str = "NONE";
				    break;
		        case QDSP_VOC_MODE_IS127_V:
				    str = "NONE";
				    break;
		        case QDSP_VOC_MODE_AMR_V:
				    str = "AMR";
				    break;
		        case QDSP_VOC_MODE_GSM_EFR_V:
				    str = "EFR";
				    break;
		        case QDSP_VOC_MODE_GSM_FR_V:
				    str = "FR";
				    break;
		        case QDSP_VOC_MODE_GSM_HR_V:
				    str = "HR";
				    break;
		        case QDSP_VOC_MODE_G711_V:
				    str = "G711";
				    break;
		        default:
				    str = String.Format ("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// 0 is UNMUTE and 1 is MUTE; any other byte prints READ ERROR text.
        /// </summary>
        string GetSNDMUTESTValue ( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "UNMUTE";
				    break;
		        case 1:
				    str = "MUTE";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// Maps the L1 state byte 0–14 to a name; 14 prints NUM_STATES, and 15 or more prints READ
        /// ERROR text. WAIT_FOR_TRM_STOP is 17 characters, so it is not wrapped.
        /// </summary>
        string GetL1STValue ( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
                case 0:
                    str = "IDLE";
                    break;
                case 1:
                    str = "FS";
                    break;
                case 2:
                    str = "ACQ";
                    break;
                case 3:
                    str = "BCH";
                    break;
                case 4:
                    str = "PCH";
                    break;
                case 5:
                    str = "FACH";
                    break;
                case 6:
                    str = "DCH";
                    break;
                case 7:
                    str = "DEACTIVE";
                    break;
                case 8:
                    str = "PCH_SLEEP";
                    break;
                case 9:
                    str = "DEEP_SLEEP";
                    break;
                case 10:
                    str = "STOPPED";
                    break;
                case 11:
                    str = "SUSPENDED";
                    break;
                case 12:
                    str = "BPLMN";
				    break;
		        case 13:
				    str = "WAIT_FOR_TRM_STOP";
				    break;
		        case 14:
				    str = "NUM_STATES";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// Maps the RRC state byte 0–7 to a name. The table matches GetRRCTask except that 7 prints
        /// RRC_STATE_MAX here and MAX there.
        /// </summary>
        string GetRRCSTValue(byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "DISCONNECTED";
				    break;
		        case 1:
				    str = "CONNECTING";
				    break;
		        case 2:
				    str = "CELL_FACH";
				    break;
		        case 3:
				    str = "CELL_DCH";
				    break;
		        case 4:
				    str = "CELL_PCH";
				    break;
		        case 5:
				    str = "URA_PCH";
				    break;
		        case 6:
				    str = "WILDCARD";
				    break;
		        case 7:
				    str = "RRC_STATE_MAX";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }




        //NAS*******************************************************
        string GetMMSTValue(byte dwValue)
	    {
		    string str;
            // MM state for the ST text, with space-separated labels. Unlike GetNASMMState it also
            // knows 8 (CM SERVICE PROMPT). Gaps such as 1, 2, 4 or 24 become READ ERROR text.
            switch ((int) dwValue)
            {
                case 0:
                    str = "NULL";
                    break;
                case 3:
                    str = "LOCA UP INIT";
                    break;
                case 5:
                    str = "WAIT OUTGO CONN";
                    break;
                case 6:
                    str = "CONNECT ACTIVE";
                    break;
                case 7:
                    str = "IMSI DETACH INIT";
                    break;
                case 8:
                    str = "CM SERVICE PROMPT";
				    break;
		        case 9:
				    str = "WAIT NETWORK CMD";
				    break;
		        case 10:
				    str = "LOCA UP REJECT";
				    break;
		        case 13:
				    str = "WAIT RR CONN LU";
				    break;
		        case 14:
				    str = "WAIT RR CONN";
				    break;
		        case 15:
				    str = "WAIT RR CONN IMSI";
				    break;
		        case 17:
				    str = "REESTABL INIT";
				    break;
		        case 18:
				    str = "WAIT RR ACTIVE";
				    break;
		        case 19:
				    str = "IDLE";
				    break;
		        // At 21 characters, this label stays on one line.
		        case 20:
				    str = "WAIT ADD OUTGO CONNEC";
				    break;
		        case 21:
				    str = "WAIT RR CONREEST";
				    break;
		        case 22:
				    str = "WAIT REEST DEC";
				    break;
		        case 23:
				    str = "LOCA UP PENDING";
				    break;
		        case 25:
				    str = "RELEASE NOT ALLOWED";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

          return str;
        }

        /// <summary>
        /// MM substate 0–8 with short spaced labels, the ST counterpart of GetNASMMSubState.
        /// </summary>
        string GetMMsSTValue ( byte dwValue)
        {
		    string str;
            switch ((int) dwValue)
            {
		        case 0:
				    str = "NULL";
				    break;
		        case 1:
				    str = "NO IMSI";
				    break;
		        case 2:
				    str = "PLMN search";
				    break;
		        case 3:
				    str = "LIMITED";
				    break;
		        case 4:
				    str = "ATTEMP UP";
				    break;
		        case 5:
				    str = "LOCA UP NEED";
				    break;
		        case 6:
				    str = "NO CELLAVAIL";
				    break;
		        case 7:
				    str = "PLMN search N";
				    break;
		        case 8:
				    str = "NORMAL";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// GMM state 0–6 with spaced labels; GetNASGMMState covers the same codes with underscore
        /// labels.
        /// </summary>
        string GetGMMSTValue(byte dwValue)
        {
		    string str;
            switch ((int) dwValue)
            {
		        case 0:
				    str = "NULL";
				    break;
		        case 1:
				    str = "DEREG";
				    break;
		        case 2:
				    str = "REG INIT";
				    break;
		        case 3:
				    str = "REG";
				    break;
		        case 4:
				    str = "DEREG INIT";
				    break;
		        case 5:
				    str = "ROUTING INIT";
				    break;
		        case 6:
				    str = "REQUEST INIT";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// GMM substate 0–12. Code 12 prints NULL, while 0 prints NORMAL.
        /// </summary>
        string GetGMMsSTValue ( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "NORMAL";
				    break;
		        case 1:
				    str = "LIMITED";
				    break;
		        case 2:
				    str = "ATTACH NEED";
				    break;
		        case 3:
				    str = "ATTEMPATTACH";
				    break;
		        case 4:
				    str = "NO IMSI";
				    break;
		        case 5:
				    str = "NO CELLAVAIL";
				    break;
		        case 6:
				    str = "PLMN SEARCH";
				    break;
		        case 7:
				    str = "SUSPENDED";
				    break;
		        case 8:
				    str = "UPDATE NEED";
				    break;
		        case 9:
				    str = "ATTEMP UPDAT";
				    break;
		        case 10:
				    str = "ATTEMP UP MM";
				    break;
		        case 11:
				    str = "IMSI DE INIT";
				    break;
		        case 12:
				    str = "NULL";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }			

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// Core network id 0–4, used on the PLMN/CNID line of the ST text.
        /// </summary>
        string GetCNIDSTValue ( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "NSVC";
				    break;
		        case 1:
				    str = "CS";
				    break;
		        case 2:
				    str = "PS";
				    break;
		        case 3:
				    str = "CSPS";
				    break;
		        case 4:
				    str = "CAMPED";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// RF state: 0–4 and 7 are named, while 5, 6, and 8 or above print READ ERROR text.
        /// </summary>
        string GetRFSTValue ( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "POWERUP_INIT";
				    break;
		        case 1:
				    str = "WCDMA_RX";
				    break;
		        case 2:
				    str = "WCDMA_RXTX";
				    break;
		        case 3:
				    str = "SLEEP_1";
				    break;
		        case 4:
				    str = "SLEEP_2";
				    break;
		        case 7:
				    str = "GPS";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// PDP type: 0 and 1 are named, 255 prints PDP_MAX, and everything else prints READ ERROR
        /// text.
        /// </summary>
        string GetNASPDPType ( byte dwValue)
        {
		    string str;
            switch ((int) dwValue)
            {
		        case 0:
				    str = "PDP_IP";
				    break;
		        case 1:
				    str = "PDP_PPP";
				    break;
		        case 255:
				    str = "PDP_MAX";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// MM state for the NAS text, with underscore labels. It has no entry for 8, so that code
        /// prints READ ERROR text here but CM SERVICE PROMPT in GetMMSTValue.
        /// </summary>
        string GetNASMMState(byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
                case 0:
                    str = "NULL";
                    break;
                case 3:
                    str = "LOCA_UP_INIT";
                    break;
                case 5:
                    str = "WAIT_OUTGO_CONNEC";
                    break;
                case 6:
                    str = "CONNECT_ACTIVE";
                    break;
                case 7:
                    str = "IMSI_DETACH_INIT";
				    break;
		        case 9:
				    str = "WAIT_NETWORK_COMMAND";
				    break;
		        case 10:
				    str = "LOCA_UP_REJECT";
				    break;
		        case 13:
				    str = "WAIT_FOR_CONNECT_LU";
				    break;
		        case 14:
				    str = "WAIT_RR_CONNECT";
				    break;
		        case 15:
				    str = "WAIT_RR_CONNECT_IMSI";
				    break;
		        case 17:
				    str = "REESTABL_INIT";
				    break;
		        case 18:
				    str = "WAIT_RR_ACTIVE";
				    break;
		        case 19:
				    str = "IDLE";
				    break;
		        case 20:
				    str = "WAIT_ADD_OUTGO_CONNEC";
				    break;
		        // WAIT_RR_CONNECTREESTABL is 23 characters, so the width check below returns
		        // "WAIT_RR_CONNECTREESTAB" + "\n" + "L". WAIT_REESTABL_DECISION, at exactly 22,
		        // stays whole.
		        case 21:
				    str = "WAIT_RR_CONNECTREESTABL";
				    break;
		        case 22:
				    str = "WAIT_REESTABL_DECISION";
				    break;
		        case 23:
				    str = "LOCA_UP_PENDING";
				    break;
		        case 25:
				    str = "RELEASE_NOT_ALLOWED";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// MM substate 0–8 for the NAS text, with underscore labels.
        /// </summary>
        string GetNASMMSubState(byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "NULL";
				    break;
		        case 1:
				    str = "NO_IMSI";
				    break;
		        case 2:
				    str = "PLMN_SEARCH";
				    break;
		        case 3:
				    str = "LIMITED";
				    break;
		        case 4:
				    str = "ATTEMP_UP";
				    break;
		        case 5:
				    str = "LOCA_UP_NEED";
				    break;
		        case 6:
				    str = "NO_CELLAVAIL";
				    break;
		        case 7:
				    str = "PLMN_SEARCH_N";
				    break;
		        case 8:
				    str = "NORMAL";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// SIM state 0–4; other bytes print READ ERROR text.
        /// </summary>
        string GetNASSIMState(byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "NOT_AVAIL";
				    break;
		        case 1:
				    str = "AVAIL";
				    break;
		        case 2:
				    str = "CS_INVALID";
				    break;
		        case 3:
				    str = "PS_INVALID";
				    break;
		        case 4:
				    str = "CS_PS_INVALID";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// GMM state 0–6 for the NAS text.
        /// </summary>
        string GetNASGMMState(byte dwValue)
        {
		    string str;
            switch ((int) dwValue)
            {
		        case 0:
				    str = "NULL";
				    break;
		        case 1:
				    str = "DEREG";
				    break;
		        case 2:
				    str = "REG_INIT";
				    break;
		        case 3:
				    str = "REG";
				    break;
		        case 4:
				    str = "DREG_INIT";
				    break;
		        case 5:
				    str = "ROUTING_INIT";
				    break;
		        case 6:
				    str = "REQUEST_INIT";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// GMM substate 0–12 for the NAS text; 0 is NORMAL and 12 is NULL.
        /// </summary>
        string GetNASGMMSubState(byte dwValue)
        {
		    string str;
            switch ((int) dwValue)
            {
		        case 0:
				    str = "NORMAL";
				    break;
		        case 1:
				    str = "LIMITED";
				    break;
		        case 2:
				    str = "ATTACH_NEED";
				    break;
		        case 3:
				    str = "ATTEMPATTACH";
				    break;
		        case 4:
				    str = "NO_IMSI";
				    break;
		        case 5:
				    str = "NO_CELLAVAIL";
				    break;
		        case 6:
				    str = "PLMN_SEARCH";
				    break;
		        case 7:
				    str = "SUSPENDED";
				    break;
		        case 8:
				    str = "UPDATE_NEED";
				    break;
		        case 9:
				    str = "ATTEMP_UPDAT";
				    break;
		        case 10:
				    str = "ATTEMP_UP_MM";
				    break;
		        case 11:
				    str = "IMSI_DEINIT";
				    break;
		        case 12:
				    str = "NULL";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }			

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// CN info 0–4: the same codes as GetCNIDSTValue, with different labels.
        /// </summary>
        string GetNASCNinfo(byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "NO_SRV";
				    break;
		        case 1:
				    str = "CS_ONLY";
				    break;
		        case 2:
				    str = "PS_ONLY";
				    break;
		        case 3:
				    str = "CS_PS";
				    break;
		        case 4:
				    str = "Camped";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        string GetNASNetOp(byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "Mode I";
				    break;
		        case 1:
				    str = "Mode II";
				    break;
		        case 2:
				    str = "Mode III";
				    break;
		        case 3:
				    str = "Unavail";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// Service domain 0–5, where 5 prints DOMAIN_MAX.
        /// </summary>
        string GetNASSrvDomain(byte dwValue)
        {
		    string str;
		    
            switch ((int) dwValue)
            {
		        case 0:
				    str = "No Serv";
				    break;
		        case 1:
				    str = "CS Only";
				    break;
		        case 2:
				    str = "PS Only";
				    break;
		        case 3:
				    str = "CS and PS";
				    break;
		        case 4:
				    str = "Camped";
				    break;
		        case 5:
				    str = "DOMAIN_MAX";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// PDP context state 0–2; anything else prints READ ERROR text.
        /// </summary>
        string GetNASPDPConSt(byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "NONE";
				    break;
		        case 1:
				    str = "PENDING";
				    break;
		        case 2:
				    str = "AVAILABLE";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// PDP state 0–4; anything else prints READ ERROR text.
        /// </summary>
        string GetNASPDPSt(byte dwValue)
        {
		    string str;
            switch ((int) dwValue)
            {
		        case 0:
				    str = "INACTIVE";
				    break;
		        case 1:
				    str = "ACTIVE_PENDING";
				    break;
		        case 2:
				    str = "ACTIVE";
				    break;
		        case 3:
				    str = "MODIFY_PENDING";
				    break;
		        case 4:
				    str = "INACTIVE_PENDING";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// RABM state 0–6; anything else prints READ ERROR text.
        /// </summary>
        string GetNASRABMSt(byte dwValue)
        {
		    string str;
            switch ((int) dwValue)
            {
		        case 0:
				    str = "INITIAL";
				    break;
		        case 1:
				    str = "ACTIVE_PENDING";
				    break;
		        case 2:
				    str = "ACTIVATED";
				    break;
		        case 3:
				    str = "MODIFY_PENDING";
				    break;
		        case 4:
				    str = "MODIFIED";
				    break;
		        case 5:
				    str = "INACTIVE_PENDING";
				    break;
		        case 6:
				    str = "DEACTIVATED";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }



        /// <summary>
        /// HSDPA action 0–3; anything else prints READ ERROR text.
        /// </summary>
        string GetHSAction(byte dwValue)
		{
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "HSDPA_NOOP";
				    break;
		        case 1:
				    str = "HSDPA_START";
				    break;
		        case 2:
				    str = "HSDPA_RECONFIG";
				    break;
		        case 3:
				    str = "HSDPA_STOP";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }			

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
		}


        /// <summary>
        /// HSDPA status 0–2. GetHSDPAString tests the raw byte separately for non-zero, so the code
        /// that prints HSDPA_INACTIVE is also the one that hides the detail lines.
        /// </summary>
        string GetHSStatus(byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "HSDPA_INACTIVE";
				    break;
		        case 1:
				    str = "HSDPA_START";
				    break;
		        case 2:
				    str = "HSDPA_SUSPEND";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }




            
        /// <summary>
        /// Channel mode from the eight SIGNALLING_ONLY, SPEECH_* and DATA_* constants. The case
        /// order doesn't matter, since each value is distinct.
        /// </summary>
        string GetGSMChMode(byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
                case SIGNALLING_ONLY:
                    str = "SIGNALLING_ONLY";
                    break;
                case SPEECH_V1:
                    str = "SPEECH_V1";
                    break;
                case DATA_9600:
                    str = "DATA_9600";
                    break;
                case DATA_4800:
                    str = "DATA_4800";
                    break;
                case DATA_14400:
                    str = "DATA_14400";
                    break;
                case DATA_2400:
                    str = "DATA_2400";
                    break;
                case SPEECH_V2:
                    str = "SPEECH_V2";
                    break;
                case SPEECH_V3:
                    str = "SPEECH_V3";
                    break;
                default:
                    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// Cipher algorithm 0–6 is named ALGORITHM_A5_1 to ALGORITHM_A5_7, 255 means no ciphering,
        /// and anything else prints READ ERROR text.
        /// </summary>
        string GetGSMCipher ( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "ALGORITHM_A5_1";
				    break;
		        case 1:
				    str = "ALGORITHM_A5_2";
				    break;
		        case 2:
				    str = "ALGORITHM_A5_3";
				    break;
		        case 3:
				    str = "ALGORITHM_A5_4";
				    break;
		        case 4:
				    str = "ALGORITHM_A5_5";
				    break;
		        case 5:
				    str = "ALGORITHM_A5_6";
				    break;
		        case 6:
				    str = "ALGORITHM_A5_7";
				    break;
		        case 255:
				    str = "No_Chiphering";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// After-time channel type 0–3. There is no 0xff case, so 0xff prints "READ ERROR
        /// value=255".
        /// </summary>
        string GetGSMAfChType ( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "FULL_RATE_TRAFFIC";
				    break;
		        case 1:
				    str = "HALF_RATE_TRAFFIC";
				    break;
		        case 2:
				    str = "SDCCH_4";
				    break;
		        case 3:
				    str = "SDCCH_8";
				    break;
		        default:
					str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }			

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// Before-time channel type 0–3, plus 0xff for not available, which matches the 0xff checks
        /// in GetGSMString.
        /// </summary>
        string GetGSMBfChType ( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "FULL_RATE_TRAFFIC";
				    break;
		        case 1:
				    str = "HALF_RATE_TRAFFIC";
				    break;
		        case 2:
				    str = "SDCCH_4";
				    break;
		        case 3:
				    str = "SDCCH_8";
				    break;
		        case 0xff:
				    str = "Not Avaliable";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }


        
                
        /// <summary>
        /// RRC task state 0–7, mirroring GetRRCSTValue except that 7 prints MAX.
        /// </summary>
        string GetRRCTask( byte dwValue)
	    {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "DISCONNECTED";
				    break;
		        case 1:
				    str = "CONNECTING";
				    break;
		        case 2:
				    str = "CELL_FACH";
				    break;
		        case 3:
				    str = "CELL_DCH";
				    break;
		        case 4:
				    str = "CELL_PCH";
				    break;
		        case 5:
				    str = "URA_PCH";
				    break;
		        case 6:
				    str = "WILDCARD";
				    break;
		        case 7:
				    str = "MAX";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// CS substate 0–43. Many labels exceed 22 characters and get one break:
        /// CELL_SEL_WT_FREQ_SCAN_CNF becomes "CELL_SEL_WT_FREQ_SCAN_" + "\n" + "CNF". Only one
        /// break is added, so the 33-character CELL_SEL_WT_FREQ_SCAN_CNF_PENDING leaves 11
        /// characters on its second line.
        /// </summary>
        string GetRRCCs(byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "NO_CELL_SELECTED";
				    break;
		        case 1:
				    str = "CELL_SEL_WT_FREQ_SCAN_CNF";
				    break;
		        case 2:
				    str = "CELL_SEL_WT_FREQ_SCAN_CNF_PENDING";
				    break;
		        case 3:
				    str = "CELL_SEL_WT_ACQ";
				    break;
		        case 4:
				    str = "CELL_SEL_WT_ACQ_PENDING";
				    break;
		        case 5:
				    str = "CELL_SEL_WT_SIB";
				    break;
		        case 6:
				    str = "CELL_SEL_WT_SIB_PENDING";
				    break;
		        case 7:
				    str = "CELL_SEL_WT_STATE_CHANGE";
				    break;
		        case 8:
				    str = "CELL_SEL_WT_STATE_CHANGE_PENDING";
				    break;
		        case 9:
				    str = "SUIT_CELL_SEL_WT_SERV_S";
				    break;
		        case 10:
				    str = "SUIT_CELL_SEL_WT_SERV_S_PENDING";
				    break;
		        case 11:
				    str = "SUIT_CELL_SEL_WT_CAMP";
				    break;
		        case 12:
				    str = "SUIT_CELL_SEL_WT_CAMP_PENDING";
				    break;
		        case 13:
				    str = "CAMPED_SUIT_CELL";
				    break;
		        case 14:
				    str = "ACCEPT_CELL_SEL_WT_S";
				    break;
		        case 15:
				    str = "ACCEPT_CELL_SEL_WT_S_PENDING";
				    break;
		        case 16:
				    str = "ACCEPT_CELL_SEL_WT_CAMP";
				    break;
		        case 17:
				    str = "ACCEPT_CELL_SEL_WT_CAMP_PENDING";
				    break;
		        case 18:
				    str = "CAMPED_ACCEPT_CELL";
				    break;
		        case 19:
				    str = "SUIT_CELL_RESELECT_WT_SIB";
				    break;
		        case 20:
				    str = "ACCEPT_CELL_RESELECT_WT_SIB";
				    break;
		        case 21:
				    str = "SUIT_CELL_REACQ";
				    break;
		        case 22:
				    str = "ACCEPT_CELL_REACQ";
				    break;
		        case 23:
				    str = "SUIT_CELL_RESELECT_WT_CAMP";
				    break;
		        case 24:
				    str = "ACCEPT_CELL_RESELECT_WT_CAMP";
				    break;
		        case 25:
				    str = "SUIT_CELL_RESELECT_WT_SIB_PENDING";
				    break;
		        case 26:
				    str = "SUIT_CELL_RESELECT_WT_CAMP_PENDING";
				    break;
		        case 27:
				    str = "ACCEPT_CELL_RESELECT_WT_SIB_PENDING";
				    break;
		        case 28:
				    str = "ACCEPT_CELL_RESELECT_WT_CAMP_PENDING";
				    break;
		        case 29:
				    str = "WT_SUSPEND_MODE_CHANGE_CNF";
				    break;
		        case 30:
				    str = "WT_RESUME_MODE_CHANGE_CNF";
				    break;
		        case 31:
				    str = "WT_RESUME_MODE_CHANGE_CNF_PENDING";
				    break;
		        case 32:
				    str = "WT_FOR_CHAN_CFG_CNF";
				    break;
		        case 33:
				    str = "WT_FOR_CHAN_CFG_CNF_PENDING";
				    break;
		        case 34:
				    str = "SUIT_CELL_RESELECT_WT_TRANS_CNF";
				    break;
		        case 35:
				    str = "ACCEPT_CELL_RESELECT_WT_TRANS_CNF";
				    break;
		        case 36:
				    str = "WT_STOP_MODE_CHANGE_CNF";
				    break;
		        case 37:
				    str = "SUIT_CELL_WT_ACTIVATION_RSP";
				    break;
		        case 38:
				    str = "ACCEPT_CELL_WT_ACTIVATION_RSP";
				    break;
		        case 39:
				    str = "CELL_SEL_WT_HANDOVER_ACQ";
				    break;
		        case 40:
				    str = "WT_LOWER_LAYER_DEACT_CNF";
				    break;
		        case 41:
				    str = "WT_RESPONSE_FROM_RR";
				    break;
		        case 42:
				    str = "WT_RR_ABORT_CNF";
				    break;
		        case 43:
				    str = "CSP_MAX_SUBSTATES";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }

        /// <summary>
        /// Measurement state 0–3; anything else prints READ ERROR text.
        /// </summary>
        string GetRRCMeas ( byte dwValue)
        {
		    string str;
            switch ((int)dwValue)
            {
		        case 0:
				    str = "INITIAL";
				    break;
		        case 1:
				    str = "IDLE";
				    break;
		        case 2:
				    str = "CELL_DCH";
				    break;
		        case 3:
				    str = "CELL_FACH";
				    break;
		        default:
				    str = String.Format("READ ERROR value={0}", dwValue);
                    break;
            }

            if (str.Length > MAX_INFOLEN)
            {
                str = str.Insert(MAX_INFOLEN, "\n");
            }

            return str;
        }
    }
}
