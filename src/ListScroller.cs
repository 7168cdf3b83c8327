/*
 * Scrolls a row of characters sideways with a mouse or single-touch drag, lets it glide and slow
 * after release, and eases it back when it passes either end.
 */
using UnityEngine;

public class ListScroller : MonoBehaviour
{
    /// <summary>
    /// Horizontal mouse movement between frames, in pixels, must exceed this before it steers the
    /// list.
    /// </summary>
    public float DragThreshold = 2.0f;
    public float autoScrollSpeed = 5.0f;
    public Transform lastCharacter;

    Transform thisTransform;
    Vector3 m_prevPos;
    Vector3 m_scrollDirection;
    bool m_bEnableAutoScroll;
    float maxX;
    float minX;

    float maxScrollSpeed;
    float scrollingSpeed = 2.0f;

    void Awake()
    {
        thisTransform = transform;
    }

    void Start()
    {
        // The right bound is the parent's world x and the left bound is the negated world x of
        // lastCharacter; for example, lastCharacter at x 12 lets the list move down to -12.
        maxX = thisTransform.parent.position.x;
        minX = -lastCharacter.position.x;
    }

    public void SetInitialPosition(string characterName)
    {
        float newPos = transform.Find(string.Empty + characterName).localPosition.x;
        thisTransform.position = new Vector3(-newPos, thisTransform.position.y, thisTransform.position.z);
    }

    void Update()
    {
        // With two or more touches the whole frame is skipped.
        if (Input.touchCount > 1)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            m_prevPos = Input.mousePosition;
        }

        if (Input.GetMouseButton(0))
        {
            m_scrollDirection = Vector3.zero;

            Vector3 mousePosition = Input.mousePosition;

            Vector3 screenMovement = mousePosition - m_prevPos;
            screenMovement.y = screenMovement.z = 0;

            // Speed follows the pixel step, clamped to 2..30, so a 45-pixel step gives 30 and a
            // 10-pixel step gives 10. Direction becomes a unit vector along x.
            if (screenMovement.magnitude > DragThreshold)
            {
                scrollingSpeed = Mathf.Clamp(screenMovement.magnitude, 2.0f, 30.0f);
                m_scrollDirection = screenMovement.normalized;
            }

            m_prevPos = mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            m_prevPos = Input.mousePosition;
            m_bEnableAutoScroll = true;
            maxScrollSpeed = autoScrollSpeed;
        }

        if (m_bEnableAutoScroll)
        {
            // After release the direction decays toward zero by autoScrollSpeed times deltaTime
            // each frame; Unity's approximate vector equality ends the glide once the direction is
            // tiny.
            m_scrollDirection = Vector3.Lerp(m_scrollDirection, Vector3.zero, maxScrollSpeed * Time.deltaTime);

            if (m_scrollDirection == Vector3.zero)
            {
                m_bEnableAutoScroll = false;
            }
        }

        // Past a bound the list eases back at a fixed rate, and any glide decays faster because
        // maxScrollSpeed is set to 10.
        if (thisTransform.position.x > maxX)
        {
            m_bEnableAutoScroll = true;
            maxScrollSpeed = 10f;
            thisTransform.position = new Vector3(Mathf.Lerp(thisTransform.position.x, maxX, Time.deltaTime * 10f), thisTransform.position.y, thisTransform.position.z);
        }
        else if (thisTransform.position.x < minX)
        {
            m_bEnableAutoScroll = true;
            maxScrollSpeed = 10f;
            thisTransform.position = new Vector3(Mathf.Lerp(thisTransform.position.x, minX, Time.deltaTime * 10f), thisTransform.position.y, thisTransform.position.z);
        }

        thisTransform.Translate(m_scrollDirection * Time.deltaTime * scrollingSpeed);
    }
}
