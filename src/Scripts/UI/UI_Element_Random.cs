/// <summary>
/// A randomise button in the creature customiser whose action depends on its customisation element:
/// it randomises the shape, the skin or a whole creature, or for any other element just that
/// element's attachment. ColourCustomisationElement does the same for colours, randomising all
/// colours for Randomise or the single element's colour otherwise. It then always calls
/// OnChangeAttachment.
/// </summary>
public class UI_Element_Random : UI_Element
{
    public ShapeCustomiser shapeCustomiser;
    public AttachmentCustomiser attachmentCustomiser;
    public CustomisationElement customisationElement;
    protected override void Selected()
    {
        switch (this.customisationElement)
        {
            case CustomisationElement.Shape:
                this.shapeCustomiser.RandomiseShape();
                return;
            case CustomisationElement.Skin:
                this.attachmentCustomiser.RandomiseSkin();
                return;
            case CustomisationElement.Randomise:
                this.shapeCustomiser.RandomCreature();
                return;
            default:
                this.attachmentCustomiser.RandomiseSingleElementAttachment(this.customisationElement);
                return;
        }
    }
    public void ColourCustomisationElement()
    {
        switch (this.customisationElement)
        {
            case CustomisationElement.Randomise:
                this.attachmentCustomiser.RandomiseColours();
                break;
            default:
                this.attachmentCustomiser.RandomiseSingleElementColour(this.customisationElement);
                break;
        }
        this.attachmentCustomiser.OnChangeAttachment();
    }
}
