/*
 * States of a download; UEDownLoadParam.Release sets its state back to IDLE.
 */
namespace Update
{
    public enum DOWN_LOAD_STATE
    {
        IDLE,
        LOADING,
        SUCCED,
        ERROR,
    }
}
