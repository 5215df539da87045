namespace ECATCfg
{
  static class ENIConstants
  {
    public const int FMMU_size = 16;
    public const int SM_size = 8;
    public const int SM_StatusRegOfs = 5;

    public const byte AL_INIT = 0x01;
    public const byte AL_PREOP = 0x02;
    public const byte AL_BOOT = 0x03;
    public const byte AL_SAFEOP = 0x04;
    public const byte AL_OP = 0x08;

    /// <summary>
    /// The state masks are two bytes, little-endian over the AL status register; 0x0f keeps the
    /// state bits and 0x1f also keeps the error bit.
    /// </summary>
    public static readonly byte[] ALStateMask = { 0x0f, 0x00 };
    public static readonly byte[] ALStateErrMask = { 0x1f, 0x00 };

    // expected bits in the AL_StateReg for the state checks
    public static readonly byte[] AL_INIT_CHK = { 0x01, 0x00 };
    /// <summary>
    /// The six-byte check values line up with the six-byte masks below; the init check keeps only
    /// two bytes.
    /// </summary>
    public static readonly byte[] AL_PREOP_CHK = { 0x02, 0x00, 0x00, 0x00, 0x00, 0x00 };
    public static readonly byte[] AL_BOOT_CHK = { 0x03, 0x00, 0x00, 0x00, 0x00, 0x00 };
    public static readonly byte[] AL_SAFEOP_CHK = { 0x04, 0x00, 0x00, 0x00, 0x00, 0x00 };
    public static readonly byte[] AL_OP_CHK = { 0x08, 0x00, 0x00, 0x00, 0x00, 0x00 };

    // expected state, masked as signaled by the AL_ControlReg in ESC cannot include errors, so we do not need strict masking
    // We need a full loading for checks that include error bits
    public static readonly byte[] ALStateMask_CHK = { ALStateMask[0], 0x00, 0x00, 0x00, 0x00, 0x00 };
    public static readonly byte[] ALStateErrMask_CHK = { ALStateErrMask[0], 0x00, 0x00, 0x00, 0x00, 0x00 };

    // This is the value to write in the PDI Control_EEPROM register to ask for EPPROM access either by ESC or PDI.
    public static readonly byte[] EEPROMToECAT = { 0x00 };
    public static readonly byte[] EEPROMToPDI = { 0x01 };

    // This is the value to reset the DC speed counter within DL_Control1
    public static readonly byte[] DCSpeedCnt_Reset = { 0x00, 0x10 };
    // This is the value to reset the Filter/Filter1 time constants in DL_Control2, and Speed counter Filter in DL_Control3
    public static readonly byte[] DCSysTimeDiffFilter_DCSpeedCntFilter_Reset = { 0x00, 0x0C };
    // This is the value to reset the DC and RxError bits within DL status
    public static readonly byte[] ECATEventMask_Reset = { 0x04, 0x00 };

    // ESC Register Addresses
    public static readonly ESCReg[] SMRegs = { ESCReg.SM0, ESCReg.SM1, ESCReg.SM2, ESCReg.SM3, ESCReg.SM4, ESCReg.SM5, ESCReg.SM6, ESCReg.SM7, ESCReg.SM8, ESCReg.SM9, ESCReg.SM10, ESCReg.SM11, ESCReg.SM12, ESCReg.SM13, ESCReg.SM14, ESCReg.SM15 };

    public static readonly ESCReg[] FMMURegs = { ESCReg.FMMU0, ESCReg.FMMU1, ESCReg.FMMU2, ESCReg.FMMU3, ESCReg.FMMU4, ESCReg.FMMU5, ESCReg.FMMU6, ESCReg.FMMU7, ESCReg.FMMU8, ESCReg.FMMU9, ESCReg.FMMU10, ESCReg.FMMU11, ESCReg.FMMU12, ESCReg.FMMU13, ESCReg.FMMU14, ESCReg.FMMU15 };
  }
}
