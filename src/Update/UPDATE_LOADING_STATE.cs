/*
 * Loading states of the update, where NONE is the only one defined.
 */
namespace Update
{
    public enum UPDATE_LOADING_STATE
    {
        NONE,
    }
}
