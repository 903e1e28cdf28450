/*
 * Pickup that, on contact with a player or player armor, plays sounds, removes itself and bombs
 * enemies via GameData; on contact with an enemy, it bombs the player through that enemy's RPC.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Networking;

public class BombItem : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" || col.gameObject.tag == "PlayerArmor"){
            MasterAudio.PlaySound("bonus_taken");
            MasterAudio.PlaySound("enemy_explode");
            // Destroy takes effect at the end of the frame, so the call after it still runs.
            Destroy(gameObject);
            GameData.Instate.BombEnemy();
        }
        if(col.gameObject.tag == "Enemy")
        {
            MasterAudio.PlaySound("bonus_taken");
            MasterAudio.PlaySound("big_explode");
            Destroy(gameObject);
            col.GetComponent<Enemy>().CallRpcBombPlayer();
        }
    }
}
