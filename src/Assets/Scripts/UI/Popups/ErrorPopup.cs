/*
 * Shows an error message and destroys itself when the close button is clicked. Awake subscribes
 * Hide to the button's click, and Show activates the object and sets the text from
 * ErrorPopupParameter.
 */
using strange.extensions.mediation.impl;

public class ErrorPopup : View
{
    public tk2dTextMesh textContent;
    public tk2dUIItem closeBtn;

    protected override void Awake()
    {
        base.Awake();
        closeBtn.OnClick += Hide;
    }

    void Hide()
    {
        Destroy(gameObject);
    }

    public void Show(ErrorPopupParameter param)
    {
        gameObject.SetActive(true);
        textContent.text = param.content;
    }
}

public class ErrorPopupParameter
{
    public string content;

    public ErrorPopupParameter(string content)
    {
        this.content = content;
    }
}
