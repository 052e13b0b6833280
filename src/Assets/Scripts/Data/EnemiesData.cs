/*
 * A plain record of one enemy's stats, which EnemyDataHandler fills field by field from the enemy
 * JSON.
 */
using UnityEngine;

public class EnemiesData {
    public string name;
    public int idEnemy;
    public int hp;
    public int score;
    public int damage = 1;
    public int damageToEnemy = 1;
    public float moveSpeed = 5f;
    public float attackRange = 5f;
    public float attackRate = 1f;
    public int level = 1;
}
