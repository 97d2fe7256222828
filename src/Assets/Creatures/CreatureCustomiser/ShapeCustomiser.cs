/*
 * Lets the player shape a creature by giving points to 70 blend shapes, within a shared budget of
 * maxShapePoints. Slider edits go through SliderChange or UpdateShapeValue. Each write stores the
 * value, recounts the total, trims the edited shape if the budget is exceeded, and pushes every
 * weight to the mesh. The collider rebuild and the attachment refresh are left to
 * FinishedAdjustingShapeValue or to the reset, load and randomise paths. SaveShape and LoadShape
 * copy only the point values to and from a CreatureInfo, and LoadShape raises the static
 * onLoadComplete event when it finishes.
 */
using CreativeSpore.SkinnedMeshCombiner;
using UnityEngine;
using UnityEngine.UI;

public class ShapeCustomiser : MonoBehaviour
{
    public SkinnedMeshRenderer creatureMesh;
    public BlendShapeCollider blendShapeCollider;
    public AttachmentCustomiser attachmentCustomiser;
    public int totalCurrentShapePointsUsed;
    public int maxShapePoints;
    public int remainingShapePointsAvailable;
    /// <summary>
    /// Awake replaces every slot with a new BaseShape whose shapeIndex equals its array position,
    /// and SetCreatureShape uses that as the blend shape index.
    /// </summary>
    public BaseShape[] baseShapes = new BaseShape[70];
    public string[] baseShapeNames = new string[70];
    
    void Awake()
    {                                
        for (int i = 0; i < baseShapes.Length; i++) {
            baseShapes [i] = new BaseShape ();
            baseShapes [i].shapeIndex = i;
        }                
    }
    
    void Start ()
    {
    }
    
    /// <summary>
    /// If the new value breaks the budget, only the edited slider is cut back by the excess.
    /// Example: with max 300, other shapes at 250 and a new value of 80, the total of 330 is over
    /// by 30, so the value drops to 50 and the total lands on exactly 300.
    /// </summary>
    public void SliderChange (int sliderIndex, int newValue)
    {
        baseShapes [sliderIndex].scrollBarValue = newValue;
            
        UpdateTotal ();
        if (totalCurrentShapePointsUsed > maxShapePoints) {
            baseShapes [sliderIndex].scrollBarValue -= totalCurrentShapePointsUsed - maxShapePoints;
            UpdateTotal ();
        }
            
        attachmentCustomiser.HideAttachments();
        SetCreatureShape();

    }
    
    public void SetCreatureShape ()
    {

        for (int i = 0; i < baseShapes.Length; i++) {
            creatureMesh.SetBlendShapeWeight (baseShapes [i].shapeIndex, baseShapes [i].scrollBarValue);
        }

    }

    /// <summary>
    /// Recounts from scratch on every call, so the total stays correct however many slots changed
    /// since the last call.
    /// </summary>
    public void UpdateTotal ()
    {
        int newTotal = 0;
            for (int i = 0; i < baseShapes.Length; i++) {
                newTotal += baseShapes[i].scrollBarValue;
            }
            totalCurrentShapePointsUsed = newTotal;
            remainingShapePointsAvailable = maxShapePoints - totalCurrentShapePointsUsed;
    }

    /// <summary>
    /// Routing each zero through SliderChange recounts the total and pushes all 70 weights on every
    /// step. The collider is rebuilt once, after the loop.
    /// </summary>
    public void ResetShape ()
    {

        for (int i = 0; i < baseShapes.Length; i++) {
            SliderChange (i, 0);
        }
        blendShapeCollider.UpdateCollider();
    }

    public void RandomiseShape ()
    {
        ResetShape ();
     
        // The integer form of Random.Range excludes its upper bound, so attempts is 1 to 4, and
        // each value picks a point budget below.
        int attempts = Random.Range (1, 5);
        int shapePointsToUse = 0;

        switch (attempts) {
            case 1:
                shapePointsToUse = 100;
                break;
            case 2:
                shapePointsToUse = 200;
                break;
            case 3:
                shapePointsToUse = 250;
                break;
            case 4:
                shapePointsToUse = 300;
                    break;
        }
        // Each pass draws a value in [0, budget / attempts). For example, 3 attempts gives a
        // budget of 250 and values from 0 to 82. A shape drawn twice simply keeps its later value.
        for (int i = 0; totalCurrentShapePointsUsed < shapePointsToUse && i < attempts; i++) {
            int randomShape = Random.Range (0, baseShapes.Length);
            int randomShapeValue = Random.Range (0, shapePointsToUse / attempts);
            UpdateShapeValue(randomShape, randomShapeValue);
            UpdateTotal ();
        }

        blendShapeCollider.UpdateCollider();
        attachmentCustomiser.ShowAttachments();
        attachmentCustomiser.OnChangeAttachment();
    }

    public void SaveShape (CreatureInfo c)
    {

        // Only scrollBarValue is copied into the new array, which is sized to the live 70 slots.
        c.shapes = new BaseShape[baseShapes.Length];
        for (int i = 0; i < c.shapes.Length; i++) {
            c.shapes [i] = new BaseShape ();
            c.shapes [i].scrollBarValue = baseShapes [i].scrollBarValue;
        }
    }

    public void RevertChanges ()
    {

        PlayerInfo _playerInfo = FindObjectOfType<PlayerInfo> ();
        if (_playerInfo != null && _playerInfo.playerCreatures.Count > 0)
        {
            // This reloads the current creature's saved shape, and only when PlayerInfo exists and
            // holds at least one creature. The attachment revert below runs either way.
            LoadShape(_playerInfo.playerCreatures[_playerInfo.currentCreatureID]);
        }

        attachmentCustomiser.RevertFeatures();

    }

    public void LoadShape (CreatureInfo c)
    {
        // Resetting first leaves any slot past the end of c.shapes at zero. The copy loop writes
        // straight into the slots without the budget clamp, and it needs c.shapes to be no longer
        // than baseShapes.
        ResetShape ();
        for (int i = 0; i < c.shapes.Length; i++) {
            baseShapes [i].scrollBarValue = c.shapes [i].scrollBarValue;
        }
        SetCreatureShape ();
        blendShapeCollider.UpdateCollider();

        if(onLoadComplete != null)
        {
            onLoadComplete.Invoke();
        }
    }

    public void ClearCustomiser()
    {
        CreatureCustomisationViewer customisationViewer = FindObjectOfType<CreatureCustomisationViewer>();
        // Destroy only takes effect at the end of the frame, so the calls that follow still reach
        // the attachment customiser and collider.
        if(customisationViewer != null)
            Destroy(customisationViewer);
        attachmentCustomiser.ClearCustomiser();
        Destroy(attachmentCustomiser);
        blendShapeCollider.ClearCollider();
        Destroy(this);
    }

    public void ResetCustomiser ()
    {

    }

    public void RandomCreature ()
    {
        attachmentCustomiser.RandomiseColours ();
        // The order matters: RandomiseShape shows the attachments and calls OnChangeAttachment
        // before they are themselves randomised.
        RandomiseShape ();
        attachmentCustomiser.RandomiseAttachments ();
        attachmentCustomiser.RandomiseSkin ();
    }

    //	to be used for listed sliders instead of the older method
    public void UpdateShapeValue (int shapeIndex, int value)
    {
        // Applies the same budget clamp as SliderChange. It leaves the collider and attachment
        // refresh to FinishedAdjustingShapeValue.
        baseShapes [shapeIndex].scrollBarValue = value;
        UpdateTotal ();
        if (totalCurrentShapePointsUsed > maxShapePoints) {
            baseShapes [shapeIndex].scrollBarValue -= totalCurrentShapePointsUsed - maxShapePoints;
            UpdateTotal ();
        }
        
        attachmentCustomiser.HideAttachments();
        SetCreatureShape();
    }

    public void FinishedAdjustingShapeValue ()
    {
        // This is the heavier work that the per-change paths skip: they only hide attachments and
        // set weights.
        blendShapeCollider.UpdateCollider();
        attachmentCustomiser.OnChangeAttachment();
    }

    public delegate void LoadAction();
    /// <summary>
    /// Static, so handlers registered against any instance hear every completed LoadShape.
    /// </summary>
    public static event LoadAction onLoadComplete;
}
