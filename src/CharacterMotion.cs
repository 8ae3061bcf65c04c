using UnityEngine;

public class CharacterMotion : MonoBehaviour
{
    // Run the Mechanim.
    private Animator animator;

    void Start()
    {
        // Run the Mechanim with character parameters.
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        // Rotate the character depending on direction.
        // Get the horizontal value.
        float move = Input.GetAxis("Horizontal");
        // Create a new Vector.
        Vector3 angles = transform.localEulerAngles;
        
        // Rotate the character 180 degrees depending on direction.
        if (move < 0)
            angles.y = 180;
        else if (move > 0)
            angles.y = 0;

        // Converted the angles Euler to Quaternions and Update angle rotation.
        transform.localRotation = Quaternion.Euler(angles);

        // Update the run.
        animator.SetFloat("Forward", Mathf.Abs(move));
    }
}
