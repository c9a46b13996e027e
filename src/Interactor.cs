/*
 * Each frame finds up to three colliders on the interactable layers within a sphere around the
 * interaction point, reusing one fixed buffer, and checks only the first for an IInteractable
 * component before reading the E key through the Input System.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Interactor : MonoBehaviour
{
    [SerializeField] private Transform _interactionPoint;
    [SerializeField] private float _interactionPointRadius = 1.5f;
    [SerializeField] private LayerMask _interactableMask;
    private readonly Collider[] _colliders = new Collider[3];
    [SerializeField] private int _numFound;

    private void Update()
    {
        _numFound = Physics.OverlapSphereNonAlloc(_interactionPoint.position, _interactionPointRadius, _colliders, _interactableMask);
        if(_numFound > 0)
        {
            var interactable = _colliders[0].GetComponent<IInteractable>();

            if (interactable != null)
            {
                var isInteractDown = Keyboard.current.eKey.wasPressedThisFrame;
            }
        }
    }
}
