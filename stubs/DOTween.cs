// Stand-in for the DOTween package (DG.Tweening): DOMove moves a transform linearly to the end
// position over that much game time, one step a frame, and stops when its object goes.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOMove(this Transform target, Vector3 endValue, float duration) =>
            Engine.StartCoroutine(target.gameObject, null, Move(target, target.position, endValue, duration));

        private static IEnumerator Move(Transform target, Vector3 start, Vector3 end, float duration)
        {
            float elapsed = 0;
            do
            {
                yield return null;
                elapsed += Time.deltaTime;
                target.position = start + (end - start) * Mathf.Min(1, elapsed / duration);
            } while (elapsed < duration);
        }
    }
}
