/// <summary>
/// Unity component holding a countdown integer; DestroyBomb removes its whole game object.
/// </summary>
public class BombItem : UnityEngine.MonoBehaviour {
    public int countdown;

    public void DestroyBomb(){
        Destroy(this.gameObject);
    }
}
