/// <summary>
/// Game-wide constants and state.
/// </summary>
public class Global {
	//场景段的最大数量
	public const int MAX_SCENE_NUM = 8;
	//瞄准镜每次缩放的时间
	public const float SIGHT_GREEN_SCALE_TIME = 0.5f;
	//游戏是否暂停
	public static bool m_gamePause = false;
}

//对象池的类型,同类对象的key从此开始
public enum ObjType {
	SCENE_OBJ = 1000
}
