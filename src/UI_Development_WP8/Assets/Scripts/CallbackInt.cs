/// <summary>
/// Delegate for a callback that receives one int result and returns nothing.
/// </summary>
public delegate void CallbackInt(int ret);
