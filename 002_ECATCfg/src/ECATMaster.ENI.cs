namespace ECATCfg
{
    // ENI part of ECATMaster: validation and ENI generation, written by [ecatcfg-eni].
    public partial class ECATMaster
    {
        public ECATError Validate()
        {
            throw new System.NotImplementedException("ecatcfg-eni");
        }

        public ENIFile.EtherCATConfig GenerateENI()
        {
            throw new System.NotImplementedException("ecatcfg-eni");
        }

        public ECATError WriteENIForLocalMaster()
        {
            throw new System.NotImplementedException("ecatcfg-eni");
        }
    }
}
