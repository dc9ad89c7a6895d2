/*
 * Sends two jagged int tables, towers first and then strongpoints. Each table is an outer count
 * followed by rows that each carry their own count and values. Both tables use the same scheme, so
 * writing and reading walk them in matching nested loops.
 */
using LANRAREL.Common;

public class UEGSS2CCampWarProgress : UEGSCmd
{
    public int[][] towers;
    public int[][] strongpoints;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // Example: towers {{1,2}, null} writes the count 2, then 2, 1, 2 for the first row, then 0
        // for the null row.
        os.compact_uint32(towers == null ? 0u : (uint)towers.Length);
        for (int i = 0; towers != null && i < towers.Length; i++)
        {
            // A null row is sent as an empty row. The reader cannot tell the two apart and builds
            // a zero-length array.
            os.compact_uint32(towers[i] == null ? 0u : (uint)towers[i].Length);
            for (int j = 0; towers[i] != null && j < towers[i].Length; j++)
            {
                os.marshal(towers[i][j]);
            }
        }
        // Strongpoints start right after the last tower row, so both sides must finish the towers
        // table first.
        os.compact_uint32(strongpoints == null ? 0u : (uint)strongpoints.Length);
        for (int i = 0; strongpoints != null && i < strongpoints.Length; i++)
        {
            os.compact_uint32(strongpoints[i] == null ? 0u : (uint)strongpoints[i].Length);
            for (int j = 0; strongpoints[i] != null && j < strongpoints[i].Length; j++)
            {
                os.marshal(strongpoints[i][j]);
            }
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int ntowers = (int)os.uncompact_uint32();
        towers = new int[ntowers][];
        for (int i = 0; i < ntowers; i++)
        {
            // Each row's length is read just before its values, mirroring the writer, so no row of
            // either table comes back null.
            int ntowersi = (int)os.uncompact_uint32();
            towers[i] = new int[ntowersi];
            for (int j = 0; j < ntowersi; j++)
            {
                towers[i][j] = os.unmarshal_int();
            }
        }
        int nstrongpoints = (int)os.uncompact_uint32();
        strongpoints = new int[nstrongpoints][];
        for (int i = 0; i < nstrongpoints; i++)
        {
            int nstrongpointsi = (int)os.uncompact_uint32();
            strongpoints[i] = new int[nstrongpointsi];
            for (int j = 0; j < nstrongpointsi; j++)
            {
                strongpoints[i][j] = os.unmarshal_int();
            }
        }
    }
}
