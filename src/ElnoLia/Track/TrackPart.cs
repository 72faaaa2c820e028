/*
 * One track piece plus static state shared by all pieces: whether they move, their speed, and the
 * last piece placed. Each piece chains itself to the previous piece's EndPoint when enabled.
 * DisableTrack detaches its spawned prefabs, raises OnDisableTrack and destroys the piece.
 */
using UnityEngine;
using System.Collections;

namespace ElnoLia.Track
{
    public class TrackPart : MonoBehaviour
    {
        public delegate void DisablingTrack();
        public static event DisablingTrack OnDisableTrack;

        private bool _enabled = true;
        public bool Enabled
        {
            get { return _enabled; }
        }

        public static TrackPart LastTrackPart;
        public Transform ThisTransform;
        public Transform EndPoint;
        private TrackPart _previousTrack;
        private Transform _transform;
        private float _trackLength;

        private static float _trueSpeed = 5f;
        private static float _additionalSpeed = 5f;
        /// <summary>
        /// Starts true, so Speed is the base speed until AdditionalSpeed is set.
        /// </summary>
        private static bool _useTrueSpeed = true;
        private static bool _move;

        public PrefabSpawner[] prefabs;

        public bool Selected = true;

        public static bool IsMoving
        {
            get { return _move; }
        }

        public float TrackLength
        {
            get { return _trackLength; }
        }

        public bool OutOfPosition
        {
            // True once the piece has moved more than its length behind z = 0.
            get { return _transform.position.z < -_trackLength; }
        }

        /// <summary>
        /// Returns the base speed, or base plus added speed while AdditionalSpeed is in effect;
        /// e.g. 5 and 5 give 10 until RestoreSpeed. The setter changes only the base.
        /// </summary>
        public static float Speed
        {
            get { return _useTrueSpeed ? _trueSpeed : _trueSpeed + _additionalSpeed; }

            set { _trueSpeed = value; }
        }

        public static float AdditionalSpeed
        {
            set
            {
                _additionalSpeed = value;
                _useTrueSpeed = false;
            }
        }

        private void Awake()
        {
            ThisTransform = this.transform;
            _transform = transform;
            // One unit longer than the start-to-end distance; e.g. start 0 and end 20 give 21.
            _trackLength = EndPoint.position.z - _transform.position.z + 1f;
        
        }

        public void EnableTrack()
        {
            _enabled = true;
            gameObject.SetActive( true );
        }

        /// <summary>
        /// Adds only while below the cap, so the last step can pass GameVariables.MaxPlayerSpeed by
        /// up to delta.
        /// </summary>
        public static void AddToSpeed(float delta)
        {
            if (_trueSpeed < GameVariables.MaxPlayerSpeed)
                _trueSpeed += delta;
        }

        public static void RestoreSpeed()
        {
            _useTrueSpeed = true;
        }

        public static void Stop()
        {
            _move = false;
        }

        public static void StartMove()
        {
            _move = true;
        }

        private void OnEnable()
        {
            if (LastTrackPart == null)
            {
                // The first piece starts at z = -1.
                _transform.position = Vector3.back * 1f;
            }
            else
            {
                _previousTrack = LastTrackPart;
                // Placing the piece at the previous end point makes pieces meet end to start.
                _transform.position = LastTrackPart.EndPoint.position;
            }
            LastTrackPart = this;
        }

        private IEnumerator AdjustPosition()
        {
            yield return new WaitForEndOfFrame();
            if (_previousTrack != null)
            {
                transform.position = _previousTrack.EndPoint.position;
            }
  
        }

        private IEnumerator SetPosition()
        {
            if (LastTrackPart == null)
            {
                _transform.position = Vector3.back * 3f;
            }
            else
            {

                _transform.position = LastTrackPart.EndPoint.position;
            }
            LastTrackPart = this;
            yield return new WaitForEndOfFrame();
        }

        public void DisableTrack()
        {
            _enabled = false;
            foreach (var prefab in prefabs)
            {
                prefab.DetachElementPrefab();
            }
            // Raised before Destroy, so handlers run while this object still exists.
            if (TrackPart.OnDisableTrack != null)
            {
                TrackPart.OnDisableTrack();
            }
            Destroy(gameObject);

        }
    }
}
