// The global usings that the BriviNex.Office.Excel sources assume.

global using BriviNex.BaseLib.Connectivity.Point;
