/// <summary>
/// 单例基类：第一次访问 Instance 时创建唯一实例
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T s_pobjInstance;

	public static T Instance
	{
		get
		{
			// Created on the first read; each later read returns that same object.
			if (s_pobjInstance == null)
			{
				s_pobjInstance = new T();
			}
			return s_pobjInstance;
		}
	}
}
