/*
 * Builds an endless track from prefab pieces and scrolls them back along z by TrackPart.Speed.
 * Start spawns the opening pieces. Update moves each tracked piece and disables any that has gone
 * its own length behind the origin. Disabling raises TrackPart.OnDisableTrack, which flags a
 * replacement for the next Update to spawn, drawn at random from the current group. Groups advance
 * after TrackCount spawns and wrap to the first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElnoLia.Track
{
    [System.Serializable]
    public class TrackManager : MonoBehaviour
    {
        public int InitialCount = 5;
        public GameObject InitialTrack;
        public int InitialGroup;
        public TrackGroup[] Groups = new TrackGroup[6];
        public List<TrackPart> Tracks = new List<TrackPart>();
        public Dictionary<int, List<GameObject>> SpawnedTracks = new Dictionary<int, List<GameObject>>();
        private List<TrackPart> lastStage = new List<TrackPart>();

        public GameObject CollumnPrefab;

        private Transform[] Collumns;

        public int CollumnsPairCount = 2;

        public float CollumsSpeed = 1f;

        public float InitialCollumnDistance = 20f;

        private TrackPart[] currentTracks;
        private int _currentGroup;
        private int _spawnedTrackCount;
        private int _previousTrackIndex = -1;

        private bool taskForNewTrack;

        private IEnumerator Start()
        {
            // Holds the two copies of InitialTrack, the InitialCount - 1 random pieces and one
            // spare; with 5 that is 7 slots for 6 pieces.
            currentTracks = new TrackPart[InitialCount + 2];

            _currentGroup = InitialGroup;
            TrackPart.Speed = GameVariables.PlayerSpeed;
            TrackPart.OnDisableTrack += AddNewTrack;

            var t = Instantiate(InitialTrack);
            t.transform.parent = transform;
            AddTracksToArray(t.GetComponent<TrackPart>());
            t = Instantiate(InitialTrack);
            t.transform.parent = transform;
            AddTracksToArray(t.GetComponent<TrackPart>());
            // TrackPart.OnEnable runs during Instantiate and places each piece at the previous
            // piece's end point; spawns are spaced one per frame.
            for (int i = 0; i < InitialCount - 1; i++)
            {
                yield return new WaitForEndOfFrame();
                t = Instantiate(GetRandomTrack());
                t.transform.parent = transform;
                AddTracksToArray(t.GetComponent<TrackPart>());
                _spawnedTrackCount++;
            }
            yield return new WaitForEndOfFrame();
            TrackPart.RestoreSpeed();
        }

        private void AddTracksToArray(TrackPart part)
        {
            // Takes the first free slot; if none is free, the piece is not stored and Update never
            // moves it.
            for (int i = 0; i < currentTracks.Length; i++)
            {
                if (currentTracks[i] == null)
                {
                    currentTracks[i] = part;
                    return;
                }
            }
        }
        private GameObject GetRandomTrack()
        {
            var currentGroupTracks = new List<TrackPart>();
            // Groups below index 5 draw from their own Selected tracks. Higher indices use
            // lastStage, built once from the Selected tracks of every group.
            if (_currentGroup < 5)
            {
                foreach (var track in Groups[_currentGroup].Tracks)
                {
                    if (track != null)
                        if (track.Selected)
                            currentGroupTracks.Add(track);
                }
            }
            else
            {
                if (lastStage.Count < 1)
                {
                    FillLastGroup();
                }
                currentGroupTracks = lastStage;
            }
            int rand = 0;
            var answer = false;
            // With more than one candidate, the draw repeats until it differs from the previous
            // index; e.g. with 3 candidates and previous 1, only 0 or 2 is kept.
            do
            {
                rand = Random.Range(0, currentGroupTracks.Count);

                answer = (currentGroupTracks.Count > 1) ? (rand == _previousTrackIndex) : false;
            } while (answer);
            _previousTrackIndex = rand;
            return currentGroupTracks[rand].gameObject;
        }

        private void FillLastGroup()
        {
             
            lastStage.Clear();
            foreach (var group in Groups)
            {

                foreach (var track in group.Tracks)
                {
                    if (track != null)
                        if (track.Selected)
                            lastStage.Add(track);
                }

            }
        }

        public void AddNewTrack()
        {
            // The event fires inside DisableTrack while Update is still walking currentTracks, so
            // the spawn waits for the next Update. Several disables in one frame set one flag and
            // give one new piece.
            taskForNewTrack = true;
        }

        private void AddNewTrackreal()
        {
            // E.g. with TrackCount 10, the call after the tenth spawn in a group moves to the next
            // group, wrapping to 0 past the last.
            if (_spawnedTrackCount >= Groups[_currentGroup].TrackCount)
            {
                _currentGroup++;
                if (_currentGroup >= Groups.Length)
                {
                    _currentGroup = 0;
                }
                _spawnedTrackCount = 0;
            }
            GameObject trackObj = GetRandomTrack();
            GameObject newTrack = null;
            if (newTrack == null)
            {
                newTrack = Instantiate(trackObj, new Vector3(0f, 0f, 10f), Quaternion.identity) as GameObject;
            }
            AddTracksToArray(newTrack.GetComponent<TrackPart>());
            newTrack.transform.parent = transform;
            _spawnedTrackCount++;
        }


        private void Update()
        {
            if (taskForNewTrack)
            {
                AddNewTrackreal();
                taskForNewTrack = false;
            }
            if (TrackPart.IsMoving)
            {
                var dist = Vector3.back * Time.deltaTime * TrackPart.Speed;
                for (int i = 0; i < currentTracks.Length; i++)
                {
                    if (currentTracks[i] != null)
                    {
                        // A piece whose z is below minus its length is destroyed, and its slot is
                        // freed for the next spawn.
                        if (currentTracks[i].OutOfPosition)
                        {
                            currentTracks[i].DisableTrack();
                            currentTracks[i] = null;
                        }
                        else
                        {
                            currentTracks[i].ThisTransform.Translate(dist);
                        }
                    }
                }
            }
            
        }
        private void OnDestroy()
        {
            // The event is static, so the handler must be removed or it would outlive this
            // manager.
            TrackPart.OnDisableTrack -= AddNewTrack;
        }
    }

    [System.Serializable]
    public class TrackGroup
    {
        public TrackPart[] Tracks;
        [Tooltip( "Track count will be spawned for this group" )]
        public int TrackCount = 10;
    }
}
