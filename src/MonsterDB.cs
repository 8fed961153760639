using UnityEngine;

/*
==xml sample==
<?xml version='1.0' encoding='utf-8' ?>
<monster>
	<id>1</id>
	<name></name>
	<rank></rank>
	<level>1</level>
	<opennum></opennum>
	<hp></hp>
	<attack></attack>
	<selectAttack></selectAttack>
	<attackSpeed></attackSpeed>
	<defense></defense>
	<stopTime></stopTime>
	<defaultMoveSpeed></defaultMoveSpeed>
	<criticalRate></criticalRate>
	<criticalDamage></criticalDamage>
	<weakness></weakness>
	<reward></reward>
	<rewardNum></rewardNum>
	<position id="1">
		<positionX></positionX>
		<positionY></positionY>
		<positionZ></positionZ>
	</position>
	<position id="2">
		<positionX></positionX>
		<positionY></positionY>
		<positionZ></positionZ>
	</position>
</monster>
*/

// Monster 데이터
// 정의된 Monster를 불러와 필요할때 갖다쓰기 위한 클래스
public class MonsterDB : MonoBehaviour
{
    // 전체 스테이지 maxStage
    public static int maxStage = 0;

    // 스테이지 당 보여질 몬스터의 최대 양
    public static int maxShowMonsterInStage = 0;

    // 하나의 웨이브에서 나오는 몬스터 수
    public static int monster_show_wave_num = 0;

    // 하나의 스테이지에서 나오는 웨이브 수
    public static int monster_wave_num = 0;

	/// <summary>
	/// Empty body: calling this loads nothing, so the static counts above stay at whatever was last
	/// assigned, zero by default.
	/// </summary>
	public static void setMonsterData(){
		
	}
}
