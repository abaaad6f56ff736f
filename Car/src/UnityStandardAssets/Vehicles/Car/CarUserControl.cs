/*
 * Reads the driver's controller input on every physics step and passes it to the CarController on
 * the same object. Input is read through axis names held in public fields. Start fills them with
 * joystick 1 defaults, and SetControllsFromAssignments can later remap functions to other
 * joysticks; both go through SetControlls. Gear shifts and the wiper act only on a press edge,
 * detected by comparing each axis with the last_ flags saved at the end of FixedUpdate. Awake
 * caches the CarController before Start sets the axis names.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityEngine.UI;

namespace UnityStandardAssets.Vehicles.Car
{
	[RequireComponent(typeof (CarController))]
    public class CarUserControl : MonoBehaviour
    {
		/// <summary>
		/// Its "wipe" bool is set true for a single fixed step per wiper press and reset at the
		/// start of the next step.
		/// </summary>
		public Animator wiperAnimator;
		
		/// <summary>
		/// Indices into the array given to SetControllsFromAssignments; each index names one car
		/// function.
		/// </summary>
		public const int I_STEER = 0;
		public const int I_ACCEL = 1;
		public const int I_GEAR = 2;
		public const int I_NAVI = 3;
		public const int I_HORN = 4;
		public const int I_SCRWIPER = 5;
		public const int I_AIRTEMP = 6;
		public const int I_LIGHT = 7;
		public const int I_DOOROPEN = 8;

		/// <summary>
		/// Axis names passed to Input.GetAxis, so each must match a configured input axis; Start
		/// overwrites any values set in the inspector.
		/// </summary>
		public string horizontalAxis;
		public string verticalAxis;
		public string wiper;
		public string handbrake;
		public string gearUp;
		public string gearDown;
		public string footbreak;
		public string horn;
	 
        private CarController m_Car; // the car controller we want to use
		/// <summary>
		/// Whether each axis was non-zero on the previous fixed step, used to react only to new
		/// presses.
		/// </summary>
		private bool last_gearDownDown;
		private bool last_gearUpDown;
		private bool last_wiper;
			
        /// <summary>
        /// Awake runs before Start, so m_Car is cached before the axis names are assigned and
        /// before the first FixedUpdate.
        /// </summary>
        private void Awake()
		{
			CommonTools.ListConnectedControllers();
            // get the car controller
            m_Car = GetComponent<CarController>();
		 }
		
       
		// Use this for initialization
		void Start ()
		{
			// The RightStickY name goes into the vertical parameter, which SetControlls does not
			// store, so acceleration comes from the right trigger. The X button becomes the
			// handbrake, the bumpers shift gears, Back works the wiper and the left trigger is the
			// footbrake.
			SetControlls (
						InputController.Joystick01.Joy01_LeftStickX.ToString(), 
			           	InputController.Joystick01.Joy01_RightStickY.ToString(), 
			           	InputController.Joystick01.Joy01_X.ToString(), 
			           	InputController.Joystick01.Joy01_LeftBumper.ToString(), 
						InputController.Joystick01.Joy01_RightBumper.ToString(), 
				        InputController.Joystick01.Joy01_Back.ToString(), 
			           	String.Empty, 
			           	String.Empty, 
			           	String.Empty, 
			           	String.Empty, 
			           	String.Empty, 
			           	String.Empty, 
			           	String.Empty, 
			           	String.Empty, 
						InputController.Joystick01.Joy01_LeftTrigger.ToString(), 
						InputController.Joystick01.Joy01_RightTrigger.ToString());
		}
		
		
        private void FixedUpdate()
        {
            float h = Input.GetAxis(horizontalAxis);
            float v = Input.GetAxis(verticalAxis);
            float footBreak = Input.GetAxis(footbreak);
            float handBreak = Input.GetAxis(handbrake);
  
			// True only on the step the axis turns non-zero after being zero, so holding the
			// bumper for many steps shifts down once; for example, readings 0, 1, 1, 0, 1 shift
			// down on the second and fifth steps.
			if( 	Input.GetAxis (gearDown) != 0
			  	&& (Input.GetAxis (gearDown) != 0) != last_gearDownDown 
			   ) {
				print("gearDown " + Input.GetAxis(gearDown));
				if( Input.GetAxis (gearDown) != 0) {
					m_Car.ChangeGearDown();
				}
			}
			
			if(  Input.GetAxis (gearUp) != 0
			  && (Input.GetAxis (gearUp) != 0) != last_gearUpDown 
			   ) {
				print("gearUp " + Input.GetAxis (gearUp));
				if( Input.GetAxis (gearUp) != 0) {
					m_Car.ChangeGearUp();
				}
				
			}
			
			// Cleared on every step so that the press edge below leaves "wipe" true for exactly
			// one step.
			wiperAnimator.SetBool("wipe", false);
			if(  Input.GetAxis (wiper) != 0
			  && (Input.GetAxis (wiper) != 0) != last_wiper 
			   ) {
				print("wiper trigger " + Input.GetAxis (wiper));
				if( Input.GetAxis (wiper) != 0) {
					wiperAnimator.SetBool("wipe", true);
				}
			}
			
			// Move takes steering, acceleration, footbrake and handbrake, in that order.
			m_Car.Move(h, v, footBreak, handBreak);
			
			// These flags are saved after the edge checks above; saving them earlier would make
			// the current and last states always equal, and no press would ever register.
			last_gearDownDown = (Input.GetAxis (gearDown) != 0);
			last_gearUpDown = (Input.GetAxis (gearUp) != 0);
			last_wiper = (Input.GetAxis (wiper) != 0);			
        }
		
		
		/// <summary>
		/// Each array index is a function (the I_ constants), and each value picks a controller.
		/// Values 1, 2 and 3 select joysticks 2 to 4, and any other value selects joystick 1.
		/// Indices past I_DOOROPEN are ignored. Functions beyond the array's length keep empty axis
		/// names. Example: {0, 2, 1} steers with the left stick of joystick 1, takes the triggers
		/// and X from joystick 3 and the bumpers from joystick 2.
		/// </summary>
		public void SetControllsFromAssignments(int[] assignments){
			
			// Any name the loop does not assign stays empty when it is passed to SetControlls.
			string _horizontal = string.Empty;
			string _vertical = string.Empty;
			string _button0 = string.Empty;
			string _button1 = string.Empty;
			string _button2 = string.Empty;
			string _button3 = string.Empty;
			string _button4 = string.Empty;
			string _button5 = string.Empty;
			string _button6 = string.Empty;
			string _button7 = string.Empty;
			string _button8 = string.Empty;
			string _button9 = string.Empty;
			string _button10 = string.Empty;
			string _button11 = string.Empty;
			string _LeftTrigger = string.Empty;
			string _RightTrigger = string.Empty;

			// The array index chooses the function and the value chooses the joystick, so the
			// array's length limits how many functions are remapped.
			for(int i = 0; i < assignments.Length; i++){
				switch(i){
				case I_STEER:
					switch(assignments[i]){
					case 1:
						_horizontal = InputController.Joystick02.Joy02_LeftStickX.ToString();
						break;
					case 2:
						_horizontal = InputController.Joystick03.Joy03_LeftStickX.ToString();
						break;
					case 3:
						_horizontal = InputController.Joystick04.Joy04_LeftStickX.ToString();
						break;
					default:
						_horizontal = InputController.Joystick01.Joy01_LeftStickX.ToString();
						break;
					}
					break;
				// The right trigger (accelerator), X (handbrake) and left trigger (footbrake)
				// always move together to one joystick.
				case I_ACCEL:
					switch(assignments[i]){
					case 1:
						_RightTrigger = InputController.Joystick02.Joy02_RightTrigger.ToString();
						_button0 = InputController.Joystick02.Joy02_X.ToString();
						_LeftTrigger = InputController.Joystick02.Joy02_LeftTrigger.ToString();
						break;
					case 2:
						_RightTrigger = InputController.Joystick03.Joy03_RightTrigger.ToString();
						_button0 = InputController.Joystick03.Joy03_X.ToString();
						_LeftTrigger = InputController.Joystick03.Joy03_LeftTrigger.ToString();
						break;
					case 3:
						_RightTrigger = InputController.Joystick04.Joy04_RightTrigger.ToString();
						_button0 = InputController.Joystick04.Joy04_X.ToString();
						_LeftTrigger = InputController.Joystick04.Joy04_LeftTrigger.ToString();
						break;
					default:
						_RightTrigger = InputController.Joystick01.Joy01_RightTrigger.ToString();
						_button0 = InputController.Joystick01.Joy01_X.ToString();
						_LeftTrigger = InputController.Joystick01.Joy01_LeftTrigger.ToString();
						break;
					}
					break;
				// Left and right bumpers go to button1 and button2, which SetControlls stores as
				// gearDown and gearUp.
				case I_GEAR:
					switch(assignments[i]){
					case 1:
						_button1 = InputController.Joystick02.Joy02_LeftBumper.ToString();
						_button2 = InputController.Joystick02.Joy02_RightBumper.ToString();
						break;
					case 2:
						_button1 = InputController.Joystick03.Joy03_LeftBumper.ToString();
						_button2 = InputController.Joystick03.Joy03_RightBumper.ToString();
						break;
					case 3:
						_button1 = InputController.Joystick04.Joy04_LeftBumper.ToString();
						_button2 = InputController.Joystick04.Joy04_RightBumper.ToString();
						break;
					default:
						_button1 = InputController.Joystick01.Joy01_LeftBumper.ToString();
						_button2 = InputController.Joystick01.Joy01_RightBumper.ToString();
						break;
					}
					break;
				// The I_NAVI, I_AIRTEMP and I_DOOROPEN cases assign no name, so their values have
				// no effect.
				case I_NAVI:
					switch(assignments[i]){
					case 1:
						break;
					case 2:
						break;
					case 3:
						break;
					default:
						break;
					}
					break;
				// B goes to button4, which SetControlls stores as horn.
				case I_HORN:
					switch(assignments[i]){
					case 1:
						_button4 = InputController.Joystick02.Joy02_B.ToString();
						break;
					case 2:
						_button4 = InputController.Joystick03.Joy03_B.ToString();
						break;
					case 3:
						_button4 = InputController.Joystick04.Joy04_B.ToString();
						break;
					default:
						_button4 = InputController.Joystick01.Joy01_B.ToString();
						break;
					}
					break;
				// Here the wiper uses the A button, while the defaults set in Start use Back.
				case I_SCRWIPER:
					switch(assignments[i]){
					case 1:
						_button3 = InputController.Joystick02.Joy02_A.ToString();
						break;
					case 2:
						_button3 = InputController.Joystick03.Joy03_A.ToString();
						break;
					case 3:
						_button3 = InputController.Joystick04.Joy04_A.ToString();
						break;
					default:
						_button3 = InputController.Joystick01.Joy01_A.ToString();
						break;
					}
					break;
				case I_AIRTEMP:
					switch(assignments[i]){
					case 1:
						break;
					case 2:
						break;
					case 3:
						break;
					default:
						break;
					}
					break;
				// Y goes to button5, which SetControlls does not store, so this choice does not
				// reach any field.
				case I_LIGHT:
					switch(assignments[i]){
					case 1:
						_button5 = InputController.Joystick02.Joy02_Y.ToString();
						break;
					case 2:
						_button5 = InputController.Joystick03.Joy03_Y.ToString();
						break;
					case 3:
						_button5 = InputController.Joystick04.Joy04_Y.ToString();
						break;
					default:
						_button5 = InputController.Joystick01.Joy01_Y.ToString();
						break;
					}
					break;
				case I_DOOROPEN:
					switch(assignments[i]){
					case 1:
						break;
					case 2:
						break;
					case 3:
						break;
					default:
						break;
					}
					break;
				}
			}
			
			// Arguments are positional and must follow the parameter order of SetControlls.
			SetControlls(_horizontal, 
						 _vertical, 
						 _button0, 
						 _button1, 
						 _button2, 
						 _button3, 
						 _button4, 
						 _button5, 
						 _button6, 
						 _button7, 
						 _button8, 
						 _button9, 
						 _button10, 
						 _button11, 
						 _LeftTrigger, 
						 _RightTrigger);
		}
		
		
		/// <summary>
		/// Stores only horizontal, button0 to button4, LeftTrigger and RightTrigger in the input
		/// fields; vertical and button5 to button11 are accepted but not stored. New names take
		/// effect on the next FixedUpdate.
		/// </summary>
		public void SetControlls (	string horizontal, 
									string vertical, 
									string button0, 
									string button1, 
									string button2, 
									string button3, 
									string button4, 
									string button5, 
									string button6, 
									string button7, 
									string button8, 
									string button9, 
									string button10, 
									string button11, 
									string LeftTrigger, 
									string RightTrigger)
		{
			horizontalAxis = horizontal;
			// Acceleration is read from the RightTrigger argument, not from the vertical one.
			verticalAxis = RightTrigger;
			handbrake = button0;
			gearDown = button1;
			gearUp = button2;
			footbreak = LeftTrigger;
			wiper = button3;
			horn = button4;
		}
    }
}
