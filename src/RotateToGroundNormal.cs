using UnityEngine;

public class RotateToGroundNormal : MonoBehaviour
{
    public LayerMask RaycastHitLayers; // Layers that will be hit by the ground hit raycasts. Set this in the inspector.
    public EnemyHandler SelfEnemyHandler; // Reference to the EnemyHandler script.
    public TagsUnderAI CurTagUnderAI; // The state of the tag under the AI.

    public enum TagsUnderAI // All the tags this script is concerned about.
    {
        ShipBody,
        Other
    }

    /// <summary>
    /// Raycasts downwards to determine what tag the AI currently is on. Changes position accordingly.
    /// </summary>
    void AdjustRotationToGroundNormal ()
    {
        Vector3 CurPosition = transform.position;

        RaycastHit GroundHit = new RaycastHit (); // This holds all of the ground raycast data.

        // Perform a downwards raycast that ignores non-important tags (ie. everything except "ShipBody" tag)
        if (Physics.SphereCast (CurPosition + Vector3.up * 10f, 0.2f, -Vector3.up, out GroundHit, 50f, RaycastHitLayers))
        {
            if (GroundHit.collider.CompareTag ("ShipBody"))
            {
                CurTagUnderAI = TagsUnderAI.ShipBody;
            }
            else
            {
                CurTagUnderAI = TagsUnderAI.Other;
            }

            // Make the AI have the same y position as the ship. Note: All OTHER ship meshes have static rotations, so the AI will always have the same rotation.
            transform.position = Vector3.Lerp (transform.position, new Vector3 (CurPosition.x, GroundHit.point.y, CurPosition.z), Time.deltaTime*5f);
        }
    }

    void FixedUpdate()
    {
        // Only update the AI's ground normal every once in a while
        if ((Time.frameCount + SelfEnemyHandler.SelfEnemyID % 5) % 5 != 0)
        {
            return;
        }

        // Dead AIs are no longer moved to the ground.
        if (SelfEnemyHandler.CurrentState != EnemyHandler.AIState.Dead)
        {
            AdjustRotationToGroundNormal ();
        }
    }
}
