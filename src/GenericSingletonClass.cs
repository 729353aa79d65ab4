using UnityEngine;

/// <summary>
/// This class is a convenience class, the user still needs to create the
/// new instance of the manager class.
/// </summary>
/// <typeparam name="T">Template parameter for the singleton (eg.,
/// GenericSingleton<UIManager>)</typeparam>
public class GenericSingletonClass<T> : MonoBehaviour where T : Component
{
	//Variables

	private static GameObject singletonHolder;
	protected bool doNotDestroy;
	private static T instance;

	//Get Set Properties
	public virtual bool DoNotDestroy
	{
		get
		{
			//by default most singletons will not be destroyed when loading a new
			//scene.
			return true;
		}
	}

	/// <summary>
	/// Created lazily. It reuses any instance already in the scene, and otherwise adds the
	/// component to a shared "SingletonHolder" object, creating that object if needed.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();

				if (instance == null)
				{
					if (singletonHolder == null)
					{
						//Create a gameobject to parent all singletons under.
						singletonHolder = GameObject.Find("SingletonHolder");

						if (singletonHolder == null)
						{
							singletonHolder = new GameObject();
							singletonHolder.name = "SingletonHolder";
						}
					}

					instance = singletonHolder.AddComponent<T>();
				}
			}

			return instance;
		}
	}

	public virtual void Awake()
	{
		// If Instance was read before this Awake ran, instance is already this object and stays it.
		if (instance == null || instance == this)
		{
			//If I am the first instance, make me the Singleton
			instance = this as T;

			//Sometimes I don't want the the gameobject to be destroyed on 
			//loading a new scene.
			if (DoNotDestroy)
			{
				// This keeps the whole object alive across scenes, including any sibling
				// components on it.
				DontDestroyOnLoad(gameObject);
			}
		}
		else
		{
			//If a Singleton already exists and you find
			//another reference in scene, destory it
			//
			//This can happen if a 'singleton' game object already
			//exists in the scene.
			Destroy(gameObject);
		}
	}
}
