/// <summary>
/// Called when a UI effect has loaded, or could not be.
/// </summary>
public delegate void DelegateAddEffect(UIEffect effect);
