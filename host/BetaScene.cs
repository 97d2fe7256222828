// The beta sign-up scene (SceneDatabase.beta), reached from the lab's community panel: the JoinBeta form, each field
// wired as its inspector would. The form's buttons call JoinBeta.SaveEmail and JoinBeta.BackToLab.
using UnityEngine;

public static class BetaScene
{
    public static JoinBeta Build()
    {
        GameObject root = Scenes.Root("JoinBeta");
        JoinBeta joinBeta = root.AddComponent<JoinBeta>();
        Scenes.Leaves(joinBeta);
        FeedbackScene.Placeholder(joinBeta.emailField, "Enter your email");
        FeedbackScene.OSOptions(joinBeta.OSDropdown);
        Scenes.Wake(root);
        return joinBeta;
    }
}
