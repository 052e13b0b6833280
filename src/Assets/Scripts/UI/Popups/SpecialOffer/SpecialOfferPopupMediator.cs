/// <summary>
/// Sends the purchase-success signal to the popup's ShowSuccess, and hides the popup's GameObject
/// when the explore-planet panel signal carries true and shows it when false; both listeners are
/// added on register and removed on remove.
/// </summary>
public class SpecialOfferPopupMediator : strange.extensions.mediation.impl.Mediator
{
    [Inject]
    public SpecialOfferPopup view { get; set; }

    [Inject]
    public Signals.ShowBuySpecialOfferPackSuccessSignal showSuccessSignal { get; set; }

    [Inject]
    public Signals.OnOpenExplorePlanetPanelSignal onOpenExplorePlanetPanelSignal { get; set; }

    public override void OnRegister()
    {
        showSuccessSignal.AddListener(view.ShowSuccess);

        onOpenExplorePlanetPanelSignal.AddListener(Deactivate);
    }

    public override void OnRemove()
    {
        showSuccessSignal.RemoveListener(view.ShowSuccess);

        onOpenExplorePlanetPanelSignal.RemoveListener(Deactivate);
    }

    private void Deactivate(bool value)
    {
        gameObject.SetActive(!value);
    }
}
