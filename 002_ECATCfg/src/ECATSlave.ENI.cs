namespace ECATCfg
{
    // ENI init commands of a slave, written by [ecatcfg-eni].
    public partial class ECATSlave
    {
        private ENIFile.ECatCmdType[] GenerateENISlaveInitCmds(ENIFile.EtherCATConfigConfigSlaveDC dc, bool alwaysReadIdentInfo)
        {
            throw new System.NotImplementedException("ecatcfg-eni");
        }
    }
}
