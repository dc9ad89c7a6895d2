/*
 * A tab cell that records the branch number Init gives it.
 */
using UnityEngine;
public class DlgSkillTabCell : DlgTabCell
{
    public int _branch;

    public GameObject _nameAndBg;

    public void Init(int branch)
    {
        _branch = branch;
    }
}
