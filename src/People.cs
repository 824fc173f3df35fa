/*
 * Walks a villager toward the camp until it touches a trigger tagged Camp. Update computes the
 * heading and turns the Player transform; FixedUpdate applies that heading as rigidbody velocity.
 * The target is read from SystemLib once in Start, so it must be set before this object starts.
 */
using UnityEngine;

public class People : MonoBehaviour {

	public int life = 10;
	public Transform Player;
	public GameObject Character;
	public float speed = 20f;
	public string Idle;
	public string Run;
	public string Dead;
	
	private Vector3 moveDirection = Vector3.zero;
	private Quaternion lookRotation;

	private Transform campTarget;
	private float campDist;
	private bool OnCamp;
	
	
	public void Start ()
	{
		campTarget = SystemLib.campTarget;
		Character.animation[Idle].wrapMode=WrapMode.Loop;
		Character.animation[Run].wrapMode=WrapMode.Loop;
		Character.animation[Run].speed=3;
	}
	
	public void Update ()
	{
		// Once at camp, moveDirection is no longer recomputed and stays cleared, so the villager
		// stops.
		if(OnCamp==false)
		{
			MoveAround(campTarget);
		}
	}
	
	public void LateUpdate ()
	{
	}

	public void FixedUpdate()
	{
		rigidbody.velocity = moveDirection;
	}
	
	
	public void MoveAround (Transform target)
	{
		Character.animation.Play(Run);
		
		// The direction is measured from Player, while the velocity goes to this object's own
		// rigidbody.
		moveDirection = target.position - Player.position;
				
		lookRotation = Quaternion.LookRotation(moveDirection);
		
		Vector3 eulerAngles = Player.eulerAngles;
		// At 60 fps, t is about 1.67; LerpAngle clamps t to 1, so the turn snaps to the target
		// heading each frame.
		eulerAngles.y = Mathf.LerpAngle(eulerAngles.y, lookRotation.eulerAngles.y, Time.deltaTime*100);
		Player.eulerAngles = eulerAngles;
		// The velocity length is always speed (20 by default), whatever the distance to the
		// target.
		moveDirection = moveDirection.normalized*speed;
	}
	
	public void OnTriggerEnter(Collider hit)
	{
		if(hit.tag=="Camp")
		{
			OnCamp=true;
			// FixedUpdate keeps reapplying moveDirection, so it is zeroed here to stop the body.
			moveDirection = Vector3.zero;
		}
	}
}
