/*
 * Serializes an int count followed by a compact-length-prefixed array of (id, expire_time) int
 * pairs. The command body writes the count and the array prefix, and each nested Title writes its
 * own pair. The reading side follows the same order.
 */
using LANRAREL.Common;

public class UEGSS2CTitleList : UEGSCmd
{
    /// <summary>
    /// One entry on the wire: id, then expire_time, as two ints.
    /// </summary>
    public class Title
    {
        public int id;
        public int expire_time;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(id);
            os.marshal(expire_time);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            id = os.unmarshal_int();
            expire_time = os.unmarshal_int();
        }
    }

    /// <summary>
    /// The count is its own field. It is written and read independently of the array's real length.
    /// </summary>
    public int count;
    public UEGSS2CTitleList.Title[] titles;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(count);
        // A null array goes out with prefix 0. Null entries go out as a default Title (0, 0), so
        // the reader always finds as many entries as the prefix states.
        os.compact_uint32(titles == null ? 0u : (uint)titles.Length);
        for (int i = 0; titles != null && i < titles.Length; i++)
        {
            (titles[i] != null ? titles[i] : new UEGSS2CTitleList.Title()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count = os.unmarshal_int();
        // Reading always yields a new, non-null array, which is empty when the prefix is 0.
        int ntitles = (int)os.uncompact_uint32();
        titles = new UEGSS2CTitleList.Title[ntitles];
        for (int i = 0; i < ntitles; i++)
        {
            titles[i] = new UEGSS2CTitleList.Title();
            titles[i].UnMarshal(os);
        }
    }
}
