/// <summary>
/// Shop row type that adds nothing to BaseInventoryRowView's behaviour.
/// </summary>
public class ShopRowView : BaseInventoryRowView
{
}
