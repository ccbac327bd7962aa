/*
 * Every second, plays "hit" once on the Spine skeleton, queues a looping "idle" and starts a
 * flash. The flash writes _FillAlpha and _FillColor through one shared MaterialPropertyBlock, so
 * the material asset itself is not changed.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

#pragma warning disable 219
public class SampleSkeletonFillUse : MonoBehaviour
{
    MeshRenderer meshRenderer;
    MaterialPropertyBlock block;

    IEnumerator Start()
    {
        var state = GetComponent<SkeletonAnimation>().state;

        meshRenderer = GetComponent<MeshRenderer>();
        block = new MaterialPropertyBlock();
        meshRenderer.SetPropertyBlock(block);

        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            state.SetAnimation(0, "hit", false);
            state.AddAnimation(0, "idle", true, 0);

            StartCoroutine(FlashRoutine());
        }
    }

    IEnumerator FlashRoutine()
    {
        int fillAlpha = Shader.PropertyToID("_FillAlpha");
        int fillColor = Shader.PropertyToID("_FillColor");

        // Four cycles of three frames each: white fill, dark red fill, then alpha 0 to clear it,
        // for 12 frames in total.
        for (int i = 0; i < 4; ++i)
        {
            block.SetFloat(fillAlpha, 1.0f);
            block.SetColor(fillColor, Color.white);
            meshRenderer.SetPropertyBlock(block);
            yield return null;

            block.SetColor(fillColor, new Color(0.8f, 0, 0));
            meshRenderer.SetPropertyBlock(block);
            yield return null;

            block.SetFloat(fillAlpha, 0f);
            meshRenderer.SetPropertyBlock(block);
            yield return null;
        }
    }
}
