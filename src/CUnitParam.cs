/*
 * A static table of 10 rows with 8 columns each, read as value[row, column].
 */
using UnityEngine;

public class CUnitParam {	
	/// <summary>
	/// The integer literals convert to decimal without a cast; only the fractional columns need the
	/// m suffix.
	/// </summary>
	public static decimal[,] value = new decimal[,]{
				//min atk, max atk, atk speed, move speed, hp				damage res, defenseRate, defense res

		{8, 			1, 			30, 	2, 			50, 		100, 		1.0m, 			1.0m}			//0
		, {8, 			1, 			15, 	2, 			200, 		110, 		0.7m, 			1.0m}			//1
		, {4, 			6, 			75, 	3, 			400, 		150, 		0.5m, 			0.5m}			//2
		, {20, 			1, 			30, 	3, 			800, 		160, 		1.0m, 			1.0m}			//3		
		, {15, 			1, 			15, 	4, 			1000, 		200, 		0.4m, 			2.0m}			//4		
		, {12, 			2, 			37, 	4, 			1500, 		330, 		1.2m, 			0.75m}			//5
		, {8, 			1, 			30, 	4, 			5000, 		300, 		0.7m, 			1.0m}			//6
		, {8, 			1, 			30, 	3, 			5000, 		500, 		0.3m, 			1.0m}			//7
		, {15, 			1, 			30, 	5, 			10000, 		400, 		0.3m, 			0.5m}			//8
		, {8, 			1, 			15, 	5, 			15000, 		450, 		0.7m, 			1.0m}			//9
		
	};

}
