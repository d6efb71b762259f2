/*
 * Flashes a UI image on hit by tweening its alpha up, then down, with one reusable DOTween
 * sequence built in Awake and replayed by PlayHit.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScreenHitVfx : MonoBehaviour
{
    [SerializeField] private Image image;

    private Sequence hitSequence;

    [SerializeField] private float inDuration = 0.1f;
    [SerializeField] private float outDuration = 0.1f;

    private void Awake()
    {
        hitSequence = DOTween.Sequence().Append(DOTween.ToAlpha(() => image.color, c => image.color = c, 1f, inDuration))
            .Append(DOTween.ToAlpha(() => image.color, c => image.color = c, 0f, outDuration).SetEase(Ease.OutCirc))
            .SetAutoKill(false)
            .Pause();
    }

    public void PlayHit()
    {
        // Restart rewinds the sequence, so a second hit during a flash starts it over.
        hitSequence.Restart(true);
    }
}
