/*
 * A plain message record: an ID, a sub-ID and four integer parameters.
 */
using UnityEngine;

public class UEMsg
{
    public int id;     //消息ID
    public int subID;

    public int param1;  //参数
    public int param2;
    public int param3;
    public int param4;
}
