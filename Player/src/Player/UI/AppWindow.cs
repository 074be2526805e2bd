namespace Player.UI
{
    //
    // Summary:
    //     Delegate used for custom events.
    public delegate void MyDelegateMethod();
}
