/// <summary>
/// Numbered codes for objects and for save or registration outcomes.
/// </summary>
public enum objectIndex
{
    painting = 0,
    chest = 1,
    fail = 2,
    registerFail = 3,
    registerFailDueToId = 4,
    saveDataSuccess = 5
}
