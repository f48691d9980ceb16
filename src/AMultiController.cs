using UnityEngine;

/// <summary>
/// A controller that runs the actions of its items together on one click.
/// </summary>
public abstract class AMultiController : MonoBehaviour
{
    public abstract void OnClick();

    public abstract void OnActionFinish();

    public abstract void AddItem(IMultiControllerItem iItem, System.Action action);
}
