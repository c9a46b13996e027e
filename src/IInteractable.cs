/*
 * Abstract base for interactables whose Awake puts the object on layer 6; subclass overrides must
 * call base.Awake to keep that.
 */
using UnityEngine;

public abstract class IInteractable : MonoBehaviour
{
    public abstract void OnInteract();
    public abstract void OnFocus();
    public abstract void OnLoseFocus();
    public string InteractionPrompt { get; }

    public virtual void Awake()
    {
        gameObject.layer = 6;
    }

}
