/// <summary>
/// Random layouts of the editor: the editor doesn't support them yet ("暂不支持随机布局！"), so
/// there is nothing to load.
/// </summary>
public static class RandLayoutUtil
{
    public static void init()
    {
    }
}
