namespace CalriVo
{
    /// <summary>
    /// The style of the sign-in page, sent as display by its name; page is the default.
    /// </summary>
    public enum DisplayEnum
    {
        page,
        popup,
        touch
    }
}
