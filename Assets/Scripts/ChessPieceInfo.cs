/*
 * Defines piece colors, with None meaning no color, and four piece types.
 */
using UnityEngine;

	public enum PieceColor
	{
		Black,
		White,
		None
	}

	public enum PieceType
	{
		King,
		Queen,
		Rook,
		Bishop
	}
