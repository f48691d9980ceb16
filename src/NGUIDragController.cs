/*
 * Turns an NGUI drag into at most one direction event per drag. OnDragStart arms the check, and
 * the first OnDrag delta at least determindDirectionDist long is classified by its larger axis.
 * That direction is reported through OnDragEvent, and the check stays off until the next drag
 * starts.
 */
using System;
using UnityEngine;

public class NGUIDragController : MonoBehaviour {
    public enum DragDirection {
        Left,
        Right,
        Up,
        Down     
    }

    private bool isSwipe;

    /// <summary>
    /// 드래그를 하는 방향으로 발생하는 Event (contact : baseGround.cs)
    /// </summary>
    public Action<DragDirection> OnDragEvent = a => { };
    public float determindDirectionDist = 10f;

    void OnDragStart() {
        isSwipe = true;
    }

    void OnDragEnd() {
        isSwipe = false;
    }

    void OnDrag(Vector2 delta) {
        if (!isSwipe) {
            return;
        }

        if (delta.magnitude >= determindDirectionDist) {
            // Ties go to the horizontal axis and zero to Right or Up. For example, delta (8, -8)
            // has a magnitude of about 11.3 and yields Right.
            if (Mathf.Abs(delta.x) >= Mathf.Abs(delta.y)) {
                if (delta.x >= 0f) {
                    OnDragEvent(DragDirection.Right);
                } else {
                    OnDragEvent(DragDirection.Left);
                }
            } else {
                if (delta.y >= 0f) {
                    OnDragEvent(DragDirection.Up);
                } else {
                    OnDragEvent(DragDirection.Down);
                }
            }
            isSwipe = false;
        }
    }
}
