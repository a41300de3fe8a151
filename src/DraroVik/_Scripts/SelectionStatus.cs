/*
 * Whether something is selected; the enum has only these two states.
 */
namespace DraroVik._Scripts
{
    public enum SelectionStatus
    {
        Selected,
        Unselected
    }
}
