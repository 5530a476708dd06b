using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DamageEffect
{
	/// <summary>
	/// Flashes the sprites of its object and children transparent on a hit, then brings them back.
	/// Objects tagged Tags.ignoreDamageEffects are left out.
	/// </summary>
	public class DamageEffectScript : MonoBehaviour
	{
		const float blinkAlpha = 0.2f;		// alpha of the sprites while flashing.

		public void Blink(float _wait, float _blink)
		{
			StopAllCoroutines();			// a new Blink makes the running one stop.
			List<SpriteRenderer> sprites = new List<SpriteRenderer>();
			foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
			{
				if (sprite.gameObject.tag != Tags.ignoreDamageEffects)
					sprites.Add(sprite);
			}
			SetAlpha(sprites, blinkAlpha);
			StartCoroutine(Unblink(sprites, _wait, _blink));
		}

		IEnumerator Unblink(List<SpriteRenderer> _sprites, float _wait, float _blink)
		{
			yield return new WaitForSeconds(_wait);
			// Fades back in over _blink seconds.
			for (float t = 0f; t < _blink; t += Time.deltaTime)
			{
				SetAlpha(_sprites, blinkAlpha + (1f - blinkAlpha) * t / _blink);
				yield return null;
			}
			SetAlpha(_sprites, 1f);
		}

		void SetAlpha(List<SpriteRenderer> _sprites, float _alpha)
		{
			foreach (SpriteRenderer sprite in _sprites)
			{
				if (sprite == null)
					continue;
				Color color = sprite.color;
				color.a = _alpha;
				sprite.color = color;
			}
		}
	}
}
