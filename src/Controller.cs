/*
 * Base Unity component that calls the subclass's GetInputDirection every frame from Update and
 * exposes three Vector2 events.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class Controller : MonoBehaviour {
    /// <summary>
    /// The defaults are empty lambdas, so these can be invoked before any handler is added.
    /// </summary>
    public UnityAction<Vector2> OnDirectionReceived = new UnityAction<Vector2>((Vector2 _Direction) => { });
    public UnityAction<Vector2> OnInputDown = new UnityAction<Vector2>((Vector2 _Direction) => { });
    public UnityAction<Vector2> OnInputUp = new UnityAction<Vector2>((Vector2 _Direction) => { });

    public void Update()
    {
        this.GetInputDirection();
    }

    protected abstract void GetInputDirection();
}
