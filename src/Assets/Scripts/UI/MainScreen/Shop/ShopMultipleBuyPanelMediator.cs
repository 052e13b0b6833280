/// <summary>
/// Adds the panel's Show as a listener of the show signal when registered and removes it on
/// removal, so each dispatched product ID opens the panel.
/// </summary>
public class ShopMultipleBuyPanelMediator : strange.extensions.mediation.impl.Mediator
{
    [Inject]
    public ShopMultipleBuyPanel view { get; set; }

    [Inject]
    public Signals.ShowShopMultipleBuyPanelSignal showSignal { get; set; }

    public override void OnRegister()
    {
        showSignal.AddListener(view.Show);
    }

    public override void OnRemove()
    {
        showSignal.RemoveListener(view.Show);
    }
}
