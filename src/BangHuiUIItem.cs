/// <summary>
/// A guild request waiting for an answer: BangHuiCmd 1 is another role's application to the guild
/// BHID, any other an invitation from OtherRoleID into the guild BHID.
/// </summary>
public class BangHuiUIItem
{
    public int BHID;
    public string BHName;
    public int BangHuiCmd;
    public int OtherRoleID;
    public string OtherRoleName;
}
