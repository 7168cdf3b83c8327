/*
 * Animates one character in the selection list by its world x. Inside the band from -1.5 to 1.5 it
 * grows to four times its scale, moves to z -15, spins and becomes the current character; outside
 * the band it shrinks back, returns to z -8 and stops spinning. Update chooses the targets once
 * per band change, and FixedUpdate moves scale and depth toward them.
 */
using UnityEngine;

public class MenuCharacter : MonoBehaviour
{
    public bool isSelected = false;

    Transform myTransform;
    Quaternion initRotation;
    private Vector3 m_vecOriginalScale;
    private Vector3 m_vecBiggerScale;
    private Vector3 m_vecTargetScale;
    private float m_fStartTime;
    private float m_fLength;
    private bool m_bCanCharacterRotate = false;

    /// <summary>
    /// The grown scale is this multiple of the start scale, and m_fSpeed sets how fast the scale
    /// blend reaches full weight.
    /// </summary>
    private float m_fScaleRatio = 4f;
    private float m_fSpeed = 30f;
    public CharacterSelectionScreen m_characterSelectionScreenObj;

    private bool m_isInRange = false;
    private bool m_isOutOfRange = false;

    public bool m_bIsReset = true;
    private float m_fTargetPosZ = - 8;

    void Awake()
    {
        if (m_characterSelectionScreenObj == null)
        {
            m_characterSelectionScreenObj = GameObject.Find("Character").GetComponent<CharacterSelectionScreen>();
        }
    }

    void Start()
    {
        m_bCanCharacterRotate = false;
        myTransform = transform;
        initRotation = myTransform.rotation;

        m_vecOriginalScale = myTransform.localScale;
        m_vecBiggerScale = m_fScaleRatio * m_vecOriginalScale;
        m_vecTargetScale = m_vecBiggerScale;

        m_fStartTime = Time.time;
        m_fLength = Vector3.Distance(m_vecOriginalScale, m_vecBiggerScale);
    }

    void ResetStartValues()
    {
        // Toggles the flag and restarts the blend clock; Update calls it only when crossing into
        // or out of the band, so each crossing starts the scale blend again from zero weight.
        m_bIsReset = !m_bIsReset;
        m_fStartTime = Time.time;
    }

    void Update()
    {
        if (myTransform.position.x > -1.5f)
        {
            if (myTransform.position.x < 1.5f)
            {
                if (!m_bIsReset)
                {
                    ResetStartValues();
                }

                // This guard makes the entry work, including SetCharacterInfo, run once per entry
                // instead of every frame.
                if (!m_isInRange)
                {
                    m_bCanCharacterRotate = true;
                    m_fTargetPosZ = -15f;
                    m_vecTargetScale = m_vecBiggerScale;

                    Globals.CurrentCharacterFromList = gameObject.name;
                    m_characterSelectionScreenObj.SetCharacterInfo();
                    m_isOutOfRange = false;
                    m_isInRange = true;
                }
            }
            else
            {
                if (m_bIsReset)
                {
                    ResetStartValues();
                }

                if (!m_isOutOfRange)
                {
                    m_bCanCharacterRotate = false;
                    m_fTargetPosZ = - 8;

                    m_vecTargetScale = m_vecOriginalScale;
                    m_isOutOfRange = true;
                    m_isInRange = false;
                }
            }
        }
        else
        {
            if (m_bIsReset)
            {
                ResetStartValues();
            }

            if (!m_isOutOfRange)
            {
                m_bCanCharacterRotate = false;
                m_fTargetPosZ = -8f;

                m_vecTargetScale = m_vecOriginalScale;
                m_isOutOfRange = true;
                m_isInRange = false;
            }
        }
    }

    void FixedUpdate()
    {
        // The blend weight grows with time since the last crossing. With a start scale of (1,1,1),
        // m_fLength is about 5.2, so after 0.1 s the weight is about 0.58; from about 0.17 s, Lerp
        // clamps the weight to 1 and the scale sits at its target.
        float distCovered = (Time.time - m_fStartTime) * m_fSpeed;
        float fracJourney = distCovered / m_fLength;

        myTransform.localScale = Vector3.Lerp(myTransform.localScale, m_vecTargetScale, fracJourney);


        // A weight of 1 sets z straight to the target on every step.
        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, Mathf.Lerp(myTransform.position.z, m_fTargetPosZ, 1f));
        
        // Spins about the up axis on each fixed step, but only while in the band.
        if (m_bCanCharacterRotate)
            myTransform.RotateAround(Vector3.up, Time.deltaTime);
    }
}
