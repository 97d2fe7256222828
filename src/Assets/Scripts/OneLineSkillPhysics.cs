using UnityEngine;

public class CustomMeleeCollision : MonoBehaviour
{
    public SkillEffectMeleeCast skillEffectMeleeCast;

    private void OnEnable()
    {
        // Re-arms the trigger, which OnTriggerEnter switches off after its first hit.
        gameObject.GetComponent<Collider>().enabled = true;
    }

    // Called when an object enters the trigger
    void OnTriggerEnter(Collider col)
    {
        //If the object entering the trigger is a creature other than the one performing the melee
        if (col.gameObject.CompareTag("Creature") && skillEffectMeleeCast.meleeingCreature != col.gameObject.GetComponent<Creature>())
        {
            // Disabling first means one activation applies the collision only once.
            gameObject.GetComponent<Collider>().enabled = false;
            skillEffectMeleeCast.ApplyCustomCollision();
        }
    }
}
