/*
 * Coroutine helpers, run with StartCoroutine, that move a transform's position or local scale to a
 * target along a straight line at a constant rate over a duration. Each yields once per frame and
 * snaps to the target at the end.
 */
using System.Collections;
using UnityEngine;

public static class TransformExtensions
{
    public static IEnumerator Move(this Transform t, Vector3 target, float duration)
    {
        var diffVector = target - t.position;
        float diffLength = diffVector.magnitude;

        diffVector.Normalize();

        float counter = 0;
        while (counter < duration)
        {
            // The rate is total distance divided by duration, so moving 4 units in 2 seconds adds
            // 2 × deltaTime each frame. A zero difference normalizes to a zero vector, so nothing
            // moves until the final snap.
            float moveAmount = (Time.deltaTime * diffLength / duration);
            t.position += diffVector * moveAmount;
            counter += Time.deltaTime;
            yield return null;
        }
        // Frame timing can overshoot or fall short slightly, so the last step sets the exact
        // target; a duration of 0 or less skips the loop and jumps there at once.
        t.position = target;
    }

    public static IEnumerator Scale(this Transform t, Vector3 target, float duration)
    {
        var diffVector = target - t.localScale;
        float diffLength = diffVector.magnitude;

        diffVector.Normalize();

        float counter = 0;
        while (counter < duration)
        {
            // Uses the same constant-rate steps as Move, applied to localScale, with the same
            // final snap.
            float moveAmount = (Time.deltaTime * diffLength / duration);
            t.localScale += diffVector * moveAmount;
            counter += Time.deltaTime;
            yield return null;
        }
        t.localScale = target;
    }
}
