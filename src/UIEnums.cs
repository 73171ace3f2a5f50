/// <summary>
/// Layer a page is placed in; UIRoot builds one layer per member, later members drawn on top.
/// </summary>
public enum UIType
{
    Fixed,
    PopUp,
}

/// <summary>
/// How a page appears: DoTween pages scale in when they open.
/// </summary>
public enum UIMode
{
    DoNothing,
    DoTween,
}

public enum UICollider
{
    None,
}

/// <summary>
/// AddTop pages carry the top money bar (UIMoneyGroup).
/// </summary>
public enum UITopMode
{
    None,
    AddTop,
}

/// <summary>
/// CloseGameMain pages close the main menu when they open.
/// </summary>
public enum OpenMode
{
    None,
    CloseGameMain,
}
