/// <summary>
/// Config data that bounds red packets: ranges for split count and total amount, plus a prop id and
/// value for world packets and for league packets.
/// </summary>
public class RED_PACKET_CONFIG : DATA_BASE
{
    public int min_split_num;
    public int max_split_num;
    public int min_total_amout;
    public int max_total_amout;
    public PACKET_CONFIG world_packet_config;
    public PACKET_CONFIG league_packet_config;

    public class PACKET_CONFIG
    {
        public int prop_id;
        public int prop_value;
    }
}
