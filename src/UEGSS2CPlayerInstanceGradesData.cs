/*
 * Carries a list of per-instance grades. MarshalBody writes count, then the array length with
 * compact_uint32, then each Grade's inst_id and grade. UnMarshalBody reads the same fields back in
 * that exact order. The count field is sent apart from the array length, and neither method checks
 * that the two agree.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerInstanceGradesData : UEGSCmd
{
    public class Grade
    {
        public uint inst_id;
        public int grade;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(inst_id);
            os.marshal(grade);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            inst_id = os.unmarshal_uint();
            grade = os.unmarshal_int();
        }
    }

    public int count;
    public UEGSS2CPlayerInstanceGradesData.Grade[] grades;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(count);
        // A null array is sent as length 0, so it reads back as an empty array rather than null.
        os.compact_uint32(grades == null ? 0u : (uint)grades.Length);
        // A null element is written as a new Grade with inst_id 0 and grade 0, so the number of
        // entries written always matches the length prefix.
        for (int i = 0; grades != null && i < grades.Length; i++)
        {
            (grades[i] != null ? grades[i] : new UEGSS2CPlayerInstanceGradesData.Grade()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count = os.unmarshal_int();
        // A length above int.MaxValue turns negative after the cast, and the array allocation that
        // follows then throws.
        int ngrades = (int)os.uncompact_uint32();
        grades = new UEGSS2CPlayerInstanceGradesData.Grade[ngrades];
        for (int i = 0; i < ngrades; i++)
        {
            grades[i] = new UEGSS2CPlayerInstanceGradesData.Grade();
            grades[i].UnMarshal(os);
        }
    }
}
