/// <summary>
/// The switches that the Android activity and the saved records give the scripts.
/// </summary>
public static class GlobalValue
{
    public static int UITypeAppear;
    public static int CommentAppear;
    public static int VideoAppear;
    public static int[] TheRecordNumber;
}
