/// <summary>
/// Calls the button's Refresh each time the injected refresh signal fires, from registration until
/// removal, so its marker follows the latest board progress.
/// </summary>
public class SubcriptionButtonMediator : strange.extensions.mediation.impl.Mediator
{
    [Inject]
    public SubcriptionButton view { get; set; }

    [Inject]
    public Signals.RefreshSubcriptionPopupSignal refreshSignal { get; set; }

    public override void OnRegister()
    {
        refreshSignal.AddListener(view.Refresh);
    }

    public override void OnRemove()
    {
        refreshSignal.RemoveListener(view.Refresh);
    }
}
