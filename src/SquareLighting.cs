/*
 * Flashes a sprite with a DOTween sequence. Start hides the object, and DoLighting shows it, fades
 * it in and out and hides it again.
 */
using DG.Tweening;
using UnityEngine;

public class SquareLighting : MonoBehaviour {
    private Color originalColor;
    private SpriteRenderer spriteRender;

    // Use this for initialization
    private void Start() {
        spriteRender = GetComponent<SpriteRenderer>();

        originalColor = spriteRender.color;

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// This relies on spriteRender from Start. The fade goes to 0.8 alpha in 0.35 s and back to 0
    /// in 0.35 s, so the object hides after 0.7 s.
    /// </summary>
    public void DoLighting() {
        gameObject.SetActive(true);

        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(spriteRender.DOFade(0.8f, 0.35f));
        mySequence.Append(spriteRender.DOFade(0f, 0.35f));
        mySequence.AppendCallback(() => {
            this.gameObject.SetActive(false);
        });
        mySequence.Play();
    }
}
