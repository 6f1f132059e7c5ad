/*
 * Drifts and sways one referenced object. At start, each of three direction flags is set by a coin
 * flip. On every physics step the object then moves a little along x, a little along y, and turns
 * a little about z. Each axis bounces on its own between a serialized minimum and maximum, using a
 * private flag that only its own method reads and flips. The bound is tested before the step is
 * applied, so the step that detects a bound still goes the old way, and the object ends up to one
 * step past it before turning back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class _BackgroundManager : MonoBehaviour
{
    [Header("GameObject")]
    [Space(15)]
    [SerializeField] private GameObject _plane;

    [Header("Values of ROTATION left and right")]
    [Space(15)]
    [SerializeField] private float _minRotateZ = -1f;
    [SerializeField] private float _maxRotateZ = 1f;
    [SerializeField] private float _speedOfRotation = 0.1f;
    /// <summary>
    /// True turns the object with Vector3.back, lowering the signed z angle; false turns it the
    /// other way.
    /// </summary>
    private bool _directionRotationLeft = true;

    [Header("Values of MOVEMENT left and right")]
    [Space(15)]
    [SerializeField] private float _minX = -1f;
    [SerializeField] private float _maxX = 1f;
    /// <summary>
    /// Units per second; with a fixed step of 0.02 s, the default 0.05 moves the object 0.001 units
    /// per physics step.
    /// </summary>
    [SerializeField] private float _speed = 0.05f;
    /// <summary>
    /// True lowers x, false raises it.
    /// </summary>
    private bool _directionLeft = true;

    [Header("Values of MOVEMENT left and right")]
    [Space(15)]
    [SerializeField] private float _minY = -1f;
    [SerializeField] private float _maxY = 1f;
    [SerializeField] private float _speedY = 0.05f;
    /// <summary>
    /// True lowers y, false raises it.
    /// </summary>
    private bool _directionUp = true;

    private void Start()
    {
        // Each flag gets its own roll, so each instance starts off in its own mix of directions.
        _RandDirection();
        _RandDirectionUp();
        _RandRotationDirection();
    }// End of method Start.

    private void Update()
    {

    }// End of method Update.

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step length, so each step moves by
        // a constant amount regardless of frame rate.
        _MoveLeftAndRight();
        _MoveUpAndDown();
        _RotateLeftAndRight();
    }// End of method FixedUpdate

    private void _RotateLeftAndRight()
    {
        float _distance = _speedOfRotation * Time.deltaTime;
        // Example with the default bounds: an euler z of 359 reads as -1, which meets the minimum
        // of -1 and flips the flag. The same step still turns further back, and the following
        // steps turn forward.
        if(_directionRotationLeft)
        {
            // The z angle is read from -180 to 180 degrees, so the bounds are degrees either side
            // of upright.
            if(Mathf.DeltaAngle(0f, _plane.transform.eulerAngles.z) <= _minRotateZ)
            {
                _directionRotationLeft = false;
            }

            _plane.transform.Rotate(Vector3.back * _distance);
        }
        else
        {
            if(Mathf.DeltaAngle(0f, _plane.transform.eulerAngles.z) >= _maxRotateZ)
            {
                _directionRotationLeft = true;
            }

            _plane.transform.Rotate(Vector3.forward * _distance);
        }
    }// End of method _RotateLeftAndRight.

    private void _RandRotationDirection()
    {
        // Values up to 0.5 give false and the rest give true, so each way comes up about half the
        // time.
        if(Random.Range(0f,1f) <= 0.5f)
        {
            _directionRotationLeft = false;
        }
        else
        {
            _directionRotationLeft = true;
        }
    }// End of method _RandRotationDirection.

    private void _MoveLeftAndRight()
    {
        float _distance = _speed * Time.deltaTime;
        if(_directionLeft)
        {
            // Example with bounds -1 to 1: at x = -1.0005 the flag flips, yet this step still
            // subtracts, and only the next step starts adding.
            if(_plane.transform.position.x <= _minX)
            {
                _directionLeft = false;
            }

            _plane.transform.position = _plane.transform.position - new Vector3(_distance, 0, 0);
        }
        else
        {
            if(_plane.transform.position.x >= _maxX)
            {
                _directionLeft = true;
            }

            _plane.transform.position = _plane.transform.position + new Vector3(_distance, 0, 0);
        }
    }// End of method _MoveLeftAndRight.

    private void _RandDirection()
    {
        if(Random.Range(0f,1f) <= 0.5f)
        {
            _directionLeft = false;
        }
        else
        {
            _directionLeft = true;
        }
    }// End of method _RandDirection.

    private void _MoveUpAndDown()
    {
        float _distance = _speedY * Time.deltaTime;
        if(_directionUp)
        {
            // The y bounds work the same way as the x bounds, with true meaning downward travel.
            if(_plane.transform.position.y <= _minY)
            {
                _directionUp = false;
            }

            _plane.transform.position = _plane.transform.position - new Vector3(0, _distance, 0);
        }
        else
        {
            if(_plane.transform.position.y >= _maxY)
            {
                _directionUp = true;
            }

            _plane.transform.position = _plane.transform.position + new Vector3(0, _distance, 0);
        }
    }// End of method _MoveUpAndDown.

    private void _RandDirectionUp()
    {
        if(Random.Range(0f, 1f) <= 0.5f)
        {
            _directionUp= false;
        }
        else
        {
            _directionUp = true;
        }
    }// End of method _RandDirectionUp.
}// End of class _BackgroundManager.
