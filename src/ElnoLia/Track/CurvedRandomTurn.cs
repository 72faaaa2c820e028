/*
 * Animates the curved-world bend so the track seems to turn left and right at random. Update runs
 * a state machine only while TrackPart.IsMoving. Idle waits a random time, RestoreBend eases the
 * bend to zero, and ChangeBend eases it to a new target of opposite sign. DecreaseBias then eases
 * the bias from max to min before returning to Idle. A single timer field is shared by all states
 * and reset to zero at each change.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

namespace ElnoLia.Track
{
    [RequireComponent( typeof( CurvedWorld_Controller ) )]
    public class CurvedRandomTurn : MonoBehaviour
    {
        public enum CurveState
        {
            Idle,
            IncreaseBias,
            ChangeBend,
            RestoreBend,
            DecreaseBias
        }

        private CurvedWorld_Controller curved;

        /// <summary>
        /// Starts at Idle, the enum's default value.
        /// </summary>
        private CurveState State;


        [Header( "Bias" )]
        public float ChangeBiasSpeed = 1f;

        public float BiasMaxValue = 10f;
        public float BiasMinValue = 2f;


        [Header( "Bend" )]
        public float ChangeBendSpeed = 1f;

        public float BendMaxValue = 20f;
        public float BendMinValue = 10f;

        [Header( "IdleTime" )]
        public float MaxIdleTime = 20f;

        public float MinIdleTime = 10f;
        /// <summary>
        /// Seconds to wait in Idle; re-rolled between MinIdleTime and MaxIdleTime each time
        /// DecreaseBias returns to Idle.
        /// </summary>
        private float TimeTillNextTurn;
        private float timerTillNextTurn;
        private float timer;
        private float aBend;
        private float bBend;



        // Use this for initialization

        private void Start()
        {
            curved = GetComponent<CurvedWorld_Controller>();

            // Start picks a random magnitude and a random sign, so the first turn can face either
            // way.
            curved._V_CW_Bend_Y = Random.Range(BendMinValue, BendMaxValue);
            
            curved._V_CW_Bend_Y = Random.value > 0.5f ? curved._V_CW_Bend_Y * -1f : curved._V_CW_Bend_Y;
            TimeTillNextTurn = Random.Range( MinIdleTime, MaxIdleTime );
        }


        private void Update()
        {
            if (!TrackPart.IsMoving)
                return;
            switch (State)
            {
                case CurveState.Idle:
                    Idle();
                    break;
                case CurveState.RestoreBend:
                    RestoreBend();
                    break;
                case CurveState.ChangeBend:
                    ChangeBend();
                    break;
                case CurveState.DecreaseBias:
                    ChangeBias( false );
                    break;
            }
        }

        private void Idle()
        {
            timer += Time.deltaTime;
            if( timer > TimeTillNextTurn)
            {

                timer = 0.0f;
                var bend = curved._V_CW_Bend_Y;
                var randBend = Random.Range( BendMinValue, BendMaxValue );
                
                // The new bend takes the opposite sign of the current one, so turns alternate; a
                // bend of exactly 0 gives a positive target.
                if (bend > 0f)
                {
                    randBend *= -1f;
                }
                aBend = bend;
                bBend = randBend;
                State = CurveState.RestoreBend;
            }
        }


        private void ChangeBias( bool increase )
        {
            // At speed 1 the timer gains 0.04 per second, so a full bias change takes 25 seconds.
            // Mathf.Lerp clamps t, so overshooting 1 lands exactly on the end value.
            timer += Time.deltaTime * ChangeBiasSpeed * 0.04f;
            if( increase )
            {
                curved._V_CW_Bias_Y = Mathf.Lerp( BiasMinValue, BiasMaxValue, timer );
            }
            else
            {
                curved._V_CW_Bias_Y = Mathf.Lerp( BiasMaxValue, BiasMinValue, timer );
            }
            if( timer >= 1f )
            {
                timer = 0f;

                // When the rise finishes, a new target bend is picked the same way Idle picks it.
                if( increase )
                {
                    State = CurveState.ChangeBend;
                    var bend = curved._V_CW_Bend_Y;
                    var randBend = Random.Range( BendMinValue, BendMaxValue );
                    if( bend > 0f )
                    {
                        randBend *= -1f;
                    }
                    aBend = bend;
                    bBend = randBend;
                }
                else
                {
                    State = CurveState.Idle;
                    TimeTillNextTurn = Random.Range( MinIdleTime, MaxIdleTime );
                }
            }
        }
        private void ChangeBend()
        {
            // At speed 1 this phase lasts about 33 seconds (1 / 0.03).
            timer += Time.deltaTime * ChangeBendSpeed * 0.03f;
            curved._V_CW_Bend_Y = Mathf.Lerp( 0f, bBend, timer );

            if( timer >= 1f )
            {
                timer = 0f;
                State = CurveState.DecreaseBias;
            }
        }
        private void RestoreBend()
        {
            timer += Time.deltaTime * ChangeBendSpeed * 0.03f;
            curved._V_CW_Bend_Y = Mathf.Lerp( aBend, 0f, timer );

            if( timer >= 1f )
            {
                timer = 0f;
                // Bias jumps to its maximum, so the later DecreaseBias phase starts from there.
                curved._V_CW_Bias_Y = BiasMaxValue;
                State = CurveState.ChangeBend;
            }
        }
    }
}
