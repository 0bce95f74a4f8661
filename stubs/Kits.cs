// Stand-ins for the vehicle-physics kit (RCC: settings, camera, car and AI controllers), iTween,
// the SWS spline mover and Standard Assets' SmoothFollow. They hold what the scripts set and read;
// no car is driven. iTween.MoveTo really moves the object, in a straight line.
using UnityEngine;

public class RCC_Settings
{
	static RCC_Settings instance;
	public static RCC_Settings Instance => instance ??= new RCC_Settings();

	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}

public class RCC_Camera : MonoBehaviour
{
	public Transform playerCar;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool engineRunning = true;
	public void KillOrStartEngine() => engineRunning = !engineRunning;
}

public class RCC_AICarController : MonoBehaviour
{
	public GameObject PlayerCCar;
	public bool carIsDead;
}

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		var tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.duration = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = elapsed >= duration ? 1 : elapsed / duration;
		transform.position = from + (to - from) * k;
		if (k >= 1) enabled = false;
	}
}

namespace SWS
{
	public class splineMove : MonoBehaviour { }
}

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
	}
}

namespace UnityStandardAssets.Vehicles.Car { }
namespace DG.Tweening { }
