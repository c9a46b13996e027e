/*
 * Hides an object at start and later fades it in: Start turns off its MeshRenderer and
 * MeshCollider and sets the material alpha to 0. fadeInObject turns both back on at once while a
 * coroutine raises alpha frame by frame. fadeInObject depends on Start having run first, since
 * Start caches the renderer and collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Invisible : MonoBehaviour
{
    Renderer meshRenderer;
    Collider collider;
    Renderer objectRenderer;
    public float fadeSpeed;
    // Start is called before the first frame update
    void Start()
    {
        meshRenderer = this.GetComponent<MeshRenderer>();
        collider = this.GetComponent<MeshCollider>();
        collider.enabled = false;
        meshRenderer.enabled = false;
        objectRenderer = this.gameObject.GetComponent<Renderer>();
        Color objectColor = objectRenderer.material.color;
        float fadeAmount = 0.0f;
        objectColor = new Color(objectColor.r, objectColor.g, objectColor.b, fadeAmount);
        objectRenderer.material.color = objectColor;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void fadeInObject()
    {
        StartCoroutine(fadeIn());
        meshRenderer.enabled = true;
        collider.enabled = true;
    }

    IEnumerator fadeIn()
    {
        while(objectRenderer.material.color.a< 1f)
        {
            Color objectColor = objectRenderer.material.color;
            // Alpha rises by fadeSpeed per second, so fadeSpeed 0.5 takes about 2 s; with
            // fadeSpeed 0 or less the loop never reaches 1.
            float fadeAmount = objectColor.a + (fadeSpeed * Time.deltaTime);
            objectColor = new Color(objectColor.r, objectColor.g, objectColor.b, fadeAmount);
            objectRenderer.material.color = objectColor;
            yield return null;

             
        }
        meshRenderer.enabled = true;
            collider.enabled = true;
    }
}
