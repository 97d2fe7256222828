using UnityEngine;

//places the professor in the lab: at his desk for the tutorial talks, at one of his usual spots otherwise
public class ProfessorController : MonoBehaviour
{
    public Transform deskPosition;
    public Transform[] randomPositions;

    public void SetProfessorPositionAtDesk()
    {
        MoveProfessorTo(deskPosition);
    }

    public void SetProfessorPositionRandom()
    {
        if (randomPositions.Length == 0)
        {
            SetProfessorPositionAtDesk();
            return;
        }
        MoveProfessorTo(randomPositions[Random.Range(0, randomPositions.Length)]);
    }

    private void MoveProfessorTo(Transform spot)
    {
        transform.position = spot.position;
        transform.rotation = spot.rotation;
    }
}
