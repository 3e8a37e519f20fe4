/*
 * Defines plain data structs for mesh, shader, grid-cell and scene-description records, plus two
 * nested helpers that read and write files. METEORDES reads a text description file into
 * DesSceneObjectsArr and copies its trailing entries into DesDummeyObjectsArr. Its WriteDES writes
 * both arrays back, or writes two generated entries placed from the shared baoweihe values when
 * fewer than two dummies are stored. COB2TXT reads one binary grid format in two ways. readCOB
 * fills the shared baoweihe and boxcob, which writeCOBTxt dumps as text, and readCOB2 fills the
 * instance fields headArry, pos and content, which writeCOBTxt2 dumps, so each writer needs its
 * matching reader to run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace GMB编辑工具
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Holds the same ten numbers as DesInfo's position, quaternion and texture-animation
		/// fields, in the same order.
		/// </summary>
		internal struct VerticeAxiePosition
		{
			public float x;

			public float y;

			public float z;

			public float QuaX;

			public float QuaY;

			public float QuaZ;

			public float QuaBase;

			public float TexSwitch;

			public float TexX;

			public float TexY;
		}

		internal struct Vertice
		{
			public float x;

			public float y;

			public float z;

			public float nx;

			public float ny;

			public float nz;

			public int c1;

			public int c2;

			public int c3;

			public int c4;

			public float t1;

			public float t2;
		}

		internal struct Face
		{
			public int shaderIndex;

			public int v1;

			public int v2;

			public int v3;

			public float fx;

			public float fy;

			public float fz;
		}

		internal struct SenceObject
		{
			public string name;

			public int VerticesNum;

			public int FacesNum;

			public Vertice[] VerticesArr;

			public Face[] FacesArr;
		}

		internal struct ShaderInfo
		{
			public int TextureArg0;

			public string TextureArg1;

			public int TwoSideArg0;

			public string BlendArg0;

			public string BlendArg1;

			public string BlendArg2;

			public float OpaqueArg0;
		}

		internal struct cobFace
		{
			public int Number;

			public bool isreal;

			public float point1x;

			public float point1y;

			public float point1z;

			public float point2x;

			public float point2y;

			public float point2z;

			public float point3x;

			public float point3y;

			public float point3z;

			public float beginx;

			public float beginy;

			public float beginz;

			public float endx;

			public float endy;

			public float endz;

			public float xlen;

			public float ylen;

			public float zlen;
		}

		/// <summary>
		/// Eight corner points, each a V.
		/// </summary>
		internal struct cobFaceToBox
		{
			public V point1;

			public V point2;

			public V point3;

			public V point4;

			public V point5;

			public V point6;

			public V point7;

			public V point8;
		}

		internal struct V
		{
			public float x;

			public float y;

			public float z;
		}

		/// <summary>
		/// One grid cell as readCOB fills it: AllNumber is the count read from the file and
		/// NumberArr the ints that followed it. NumberArr stays null when the count is zero or
		/// less, and it holds fewer than AllNumber entries when the file ends inside the list.
		/// </summary>
		internal struct BoxCob
		{
			public int AllNumber;

			public List<int> NumberArr;

			public float beginx;

			public float beginy;

			public float beginz;

			public float endx;

			public float endy;

			public float endz;

			public float xlen;

			public float ylen;

			public float zlen;
		}

		/// <summary>
		/// Header values in the order readCOB reads them: the three per-axis counts and the stored
		/// product, three per-axis lengths, then begin and end coordinates. WriteDES reads beginx,
		/// beginy, xlen, ylen and endz from it to place generated entries.
		/// </summary>
		internal struct Baoweihe
		{
			public int Number;

			public string name;

			public float xlen;

			public float ylen;

			public float zlen;

			public int xnum;

			public int ynum;

			public int znum;

			public int xyznum;

			public float beginx;

			public float beginy;

			public float beginz;

			public float endx;

			public float endy;

			public float endz;
		}

		internal struct SafeT
		{
			public int index;

			public int curindex;

			public string name;

			public float PowData;

			public float beginx;

			public float beginy;

			public float beginz;

			public float endx;

			public float endy;

			public float endz;

			public float xlen;

			public float ylen;

			public float zlen;
		}

		internal struct DataNumber
		{
			public int oldnum;

			public int newnum;
		}

		/// <summary>
		/// One Object entry of the description file. The numbers come from the Position, Quaternion
		/// and TextureAnimation lines, and the strings come from key = value lines in the Custom
		/// block with every double quote removed. CustomFlag is set when that block has any line
		/// longer than four characters once spaces are removed.
		/// </summary>
		internal struct DesInfo
		{
			public string modname;

			public float PosX;

			public float PosY;

			public float PosZ;

			public float QuaX;

			public float QuaY;

			public float QuaZ;

			public float QuaBase;

			public float TexSwitch;

			public float TexX;

			public float TexY;

			public bool CustomFlag;

			public string model;

			public string name;

			public string ticket;

			public string effect;

			public string visible;

			public string billboard;

			public string ObjectType;

			public string animation;

			public string deformref;

			public string deformsize;

			public string deformfreq;

			public string deformrange;
		}

		public partial class METEORDES
		{
			/// <summary>
			/// Returns false without reading when the probe open fails, and otherwise returns true
			/// after parsing. A file with no SceneObjects line makes ReadLine return null, and Trim
			/// then throws. Bad numbers make float.Parse or int.Parse throw, so failures other than
			/// the probe raise an exception instead of returning false.
			/// </summary>
			public bool ReadDES(string path)
			{
				bool locked = true;
				FileStream fileStream = null;
				try
				{
					// This is a probe open with FileShare.None. It fails when the path is missing
					// or another process holds the file, and then locked stays true. The stream is
					// closed at once so the real open below can take the file.
					fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None);
					locked = false;
				}
				catch
				{
				}
				finally
				{
					fileStream?.Close();
				}
				if (locked)
				{
					return false;
				}
				TextReader textReader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read));
				if (textReader == null)
				{
					textReader.Close();
					return false;
				}
				string text = string.Empty;
				string[] array;
				// Skips every line before the first one whose first token is SceneObjects, such as
				// the # lines that WriteDES writes at the top.
				do
				{
					text = textReader.ReadLine();
					// Each Replace pass turns double spaces into single ones, roughly halving each
					// run, so five passes bring a run of up to 32 spaces down to one (32, 16, 8,
					// 4, 2, 1). Tokens can then be picked by position.
					array = text.Trim().Replace("  ", " ").Replace("  ", " ")
						.Replace("  ", " ")
						.Replace("  ", " ")
						.Replace("  ", " ")
						.Split(' ');
				}
				while (!(array[0] == "SceneObjects"));
				// For the line "SceneObjects 5 DummeyObjects 2", tokens 1 and 3 give 5 and 2, and
				// token 2 is not checked.
				SceneObjectsCount = int.Parse(array[1]);
				DummeyObjectsCount = int.Parse(array[3]);
				// Scene and dummy entries share one array of 5 + 2 = 7 slots in that example, with
				// the dummies in the last two slots.
				DesSceneObjectsArr = new DesInfo[SceneObjectsCount + DummeyObjectsCount];
				DesDummeyObjectsArr = new DesInfo[DummeyObjectsCount];
				EmptyDesBuff();
				int num = 0;
				// Each pass parses one Object block by searching for markers in a fixed order and
				// skipping any other lines in between. A block that lacks a marker therefore takes
				// lines from the next block.
				while (num < SceneObjectsCount + DummeyObjectsCount)
				{
					do
					{
						text = textReader.ReadLine();
						array = text.Trim().Replace("  ", " ").Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Split(' ');
					}
					while (!(array[0] == "Object"));
					array = text.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ")
						.Replace("  ", " ")
						.Replace("  ", " ")
						.Split(' ');
					// Only token 1 is kept, so a model name containing spaces keeps just its first
					// word.
					DesSceneObjectsArr[num].modname = array[1];
					do
					{
						text = textReader.ReadLine();
						array = text.Trim().Replace("  ", " ").Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Split(' ');
					}
					while (!(array[0] == "{"));
					do
					{
						text = textReader.ReadLine();
						array = text.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Split(' ');
					}
					while (!(array[0] == "Position:"));
					array = text.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ")
						.Replace("  ", " ")
						.Replace("  ", " ")
						.Split(' ');
					// float.Parse uses the current culture, and WriteDES formats with the current
					// culture too, so the decimal separator matches when both run on the same
					// machine.
					DesSceneObjectsArr[num].PosX = float.Parse(array[1]);
					DesSceneObjectsArr[num].PosY = float.Parse(array[2]);
					DesSceneObjectsArr[num].PosZ = float.Parse(array[3]);
					do
					{
						text = textReader.ReadLine();
						array = text.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Split(' ');
					}
					while (!(array[0] == "Quaternion:"));
					array = text.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ")
						.Replace("  ", " ")
						.Replace("  ", " ")
						.Split(' ');
					DesSceneObjectsArr[num].QuaX = float.Parse(array[1]);
					DesSceneObjectsArr[num].QuaY = float.Parse(array[2]);
					DesSceneObjectsArr[num].QuaZ = float.Parse(array[3]);
					// The fourth quaternion number is stored in QuaBase.
					DesSceneObjectsArr[num].QuaBase = float.Parse(array[4]);
					do
					{
						text = textReader.ReadLine();
						array = text.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Split(' ');
					}
					while (!(array[0] == "TextureAnimation:"));
					array = text.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ")
						.Replace("  ", " ")
						.Replace("  ", " ")
						.Split(' ');
					DesSceneObjectsArr[num].TexSwitch = float.Parse(array[1]);
					DesSceneObjectsArr[num].TexX = float.Parse(array[2]);
					DesSceneObjectsArr[num].TexY = float.Parse(array[3]);
					do
					{
						text = textReader.ReadLine();
						array = text.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Split(' ');
					}
					while (!(array[0] == "Custom:"));
					do
					{
						text = textReader.ReadLine();
						// Inside the Custom block every space is removed first. A line such as
						// model = "abc" becomes model="abc", one token that is split on '=' below;
						// the value itself is then taken from the line, keeping its inner spaces.
						array = text.Trim().Replace(" ", "").Replace("  ", " ").Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Split(' ');
					}
					while (!(array[0] == "{"));
					// Reset for each entry before its Custom lines are scanned, so the flag
					// reflects only this block.
					DesSceneObjectsArr[num].CustomFlag = false;
					do
					{
						text = textReader.ReadLine();
						array = text.Trim().Replace(" ", "").Replace("  ", " ").Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Split(' ');
						// Here continue jumps to the while test. A lone "}" is therefore skipped
						// and also ends the loop, and a short line such as "a=1" (three
						// characters) is ignored.
						if (array[0].Length <= 4)
						{
							continue;
						}
						DesSceneObjectsArr[num].CustomFlag = true;
						string[] array2 = array[0].Split('=');
						array2[1] = text.Substring(text.IndexOf('=') + 1).Trim();
						// Keys not listed below still set CustomFlag but store nothing. Every
						// value loses all its double quotes, so "my box" is stored as my box.
						switch (array2[0])
						{
						case "model":
							DesSceneObjectsArr[num].model = array2[1].Replace("\"", "");
							break;
						case "name":
							DesSceneObjectsArr[num].name = array2[1].Replace("\"", "");
							break;
						case "ticket":
							DesSceneObjectsArr[num].ticket = array2[1].Replace("\"", "");
							break;
						case "effect":
							DesSceneObjectsArr[num].effect = array2[1].Replace("\"", "");
							break;
						case "visible":
							DesSceneObjectsArr[num].visible = array2[1].Replace("\"", "");
							break;
						case "billboard":
							DesSceneObjectsArr[num].billboard = array2[1].Replace("\"", "");
							break;
						case "ObjectType":
							DesSceneObjectsArr[num].ObjectType = array2[1].Replace("\"", "");
							break;
						case "animation":
							DesSceneObjectsArr[num].animation = array2[1].Replace("\"", "");
							break;
						case "deformref":
							DesSceneObjectsArr[num].deformref = array2[1].Replace("\"", "");
							break;
						case "deformsize":
							DesSceneObjectsArr[num].deformsize = array2[1].Replace("\"", "");
							break;
						case "deformfreq":
							DesSceneObjectsArr[num].deformfreq = array2[1].Replace("\"", "");
							break;
						case "deformrange":
							DesSceneObjectsArr[num].deformrange = array2[1].Replace("\"", "");
							break;
						}
					}
					while (!(array[0] == "}"));
					// Skips to the line that closes the Object block. Lines that trim to "}" match
					// both here and in the Custom loop, so the Custom loop must stop first.
					do
					{
						text = textReader.ReadLine();
						array = text.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ")
							.Replace("  ", " ")
							.Replace("  ", " ")
							.Split(' ');
					}
					while (!(array[0] == "}"));
					num++;
				}
				// With 5 scene and 2 dummy entries, indices 5 and 6 are copied to 0 and 1. The
				// structs are copied by value, so later edits to one array do not show in the
				// other.
				int i = SceneObjectsCount;
				int dummyIndex = 0;
				while (i < SceneObjectsCount + DummeyObjectsCount)
				{
					DesDummeyObjectsArr[dummyIndex] = DesSceneObjectsArr[i];
					i++;
					dummyIndex++;
				}
				textReader.Close();
				return true;
			}

			/// <summary>
			/// Uses the same probe as ReadDES, so a path that cannot be opened for exclusive
			/// reading, including one that does not exist, returns false and writes nothing.
			/// Otherwise the file is overwritten and the method returns true.
			/// </summary>
			public bool WriteDES(string path)
			{
				bool locked = true;
				FileStream fileStream = null;
				try
				{
					fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None);
					locked = false;
				}
				catch
				{
				}
				finally
				{
					fileStream?.Close();
				}
				if (locked)
				{
					return false;
				}
				bool writeStoredDummies = false;
				TextWriter textWriter = new StreamWriter(path);
				// With more than one stored dummy, the stored dummies are written unchanged.
				// Otherwise DummeyObjectsCount is set to 2 so the header counts the two generated
				// entries written at the end, and that value stays in the field after the call.
				if (DummeyObjectsCount > 1)
				{
					writeStoredDummies = true;
				}
				else
				{
					DummeyObjectsCount = 2;
					writeStoredDummies = false;
				}
				textWriter.WriteLine("# GModel Description File V1.0");
				textWriter.WriteLine("# The function is realized by Lin Haoran");
				textWriter.WriteLine("# The information comes from the Hill Walker");
				textWriter.WriteLine("# First compile time: 2021/2/20");
				textWriter.WriteLine("# Last modified time: " + DateTime.Now);
				textWriter.WriteLine("");
				// Written in the same "SceneObjects n DummeyObjects m" form that ReadDES looks
				// for, so ReadDES can read the output back.
				textWriter.WriteLine("SceneObjects " + SceneObjectsCount + " DummeyObjects " + DummeyObjectsCount);
				for (int i = 0; i < SceneObjectsCount; i++)
				{
					textWriter.WriteLine("Object " + DesSceneObjectsArr[i].modname);
					textWriter.WriteLine("{");
					// F6 writes six decimals, so 1.5 becomes 1.500000 and later reads parse back
					// to the same float to that precision.
					textWriter.WriteLine("\tPosition: " + string.Format("{0:F6} {1:F6} {2:F6}", DesSceneObjectsArr[i].PosX, DesSceneObjectsArr[i].PosY, DesSceneObjectsArr[i].PosZ));
					textWriter.WriteLine("\tQuaternion: " + string.Format("{0:F6} {1:F6} {2:F6} {3:F6}", DesSceneObjectsArr[i].QuaX, DesSceneObjectsArr[i].QuaY, DesSceneObjectsArr[i].QuaZ, DesSceneObjectsArr[i].QuaBase));
					textWriter.WriteLine("\tTextureAnimation: " + string.Format("{0:F6} {1:F6} {2:F6}", DesSceneObjectsArr[i].TexSwitch, DesSceneObjectsArr[i].TexX, DesSceneObjectsArr[i].TexY));
					textWriter.WriteLine("\tCustom:");
					textWriter.WriteLine("\t{");
					// Custom lines are written only when CustomFlag is set, and each line only
					// when its field is non-null. ticket, visible, billboard, ObjectType and
					// animation are written without quotes and the rest with quotes, because
					// ReadDES removed the quotes on load.
					if (DesSceneObjectsArr[i].CustomFlag)
					{
						if (DesSceneObjectsArr[i].model != null)
						{
							textWriter.WriteLine("\tmodel = \"" + DesSceneObjectsArr[i].model + "\"");
						}
						if (DesSceneObjectsArr[i].name != null)
						{
							textWriter.WriteLine("\tname = \"" + DesSceneObjectsArr[i].name + "\"");
						}
						if (DesSceneObjectsArr[i].ticket != null)
						{
							textWriter.WriteLine("\tticket = " + DesSceneObjectsArr[i].ticket);
						}
						if (DesSceneObjectsArr[i].effect != null)
						{
							textWriter.WriteLine("\teffect = \"" + DesSceneObjectsArr[i].effect + "\"");
						}
						if (DesSceneObjectsArr[i].visible != null)
						{
							textWriter.WriteLine("\tvisible = " + DesSceneObjectsArr[i].visible);
						}
						if (DesSceneObjectsArr[i].billboard != null)
						{
							textWriter.WriteLine("\tbillboard = " + DesSceneObjectsArr[i].billboard);
						}
						if (DesSceneObjectsArr[i].ObjectType != null)
						{
							textWriter.WriteLine("\tObjectType = " + DesSceneObjectsArr[i].ObjectType);
						}
						// The four deform lines follow animation: they are written whenever
						// animation is non-null, and a null deform field is written as an empty
						// value because concatenating null gives an empty string.
						if (DesSceneObjectsArr[i].animation != null)
						{
							textWriter.WriteLine("\tanimation = " + DesSceneObjectsArr[i].animation);
							textWriter.WriteLine("\tdeformref = \"" + DesSceneObjectsArr[i].deformref + "\"");
							textWriter.WriteLine("\tdeformsize = " + DesSceneObjectsArr[i].deformsize);
							textWriter.WriteLine("\tdeformfreq = " + DesSceneObjectsArr[i].deformfreq);
							textWriter.WriteLine("\tdeformrange = " + DesSceneObjectsArr[i].deformrange);
						}
					}
					textWriter.WriteLine("\t}");
					textWriter.WriteLine("}");
				}
				// Dummy entries use the same layout, except that each custom line starts with a
				// carriage return and ObjectType is quoted.
				if (writeStoredDummies)
				{
					for (int j = 0; j < DummeyObjectsCount; j++)
					{
						textWriter.WriteLine("Object " + DesDummeyObjectsArr[j].modname);
						textWriter.WriteLine("{");
						textWriter.WriteLine("\tPosition: " + string.Format("{0:F6} {1:F6} {2:F6}", DesDummeyObjectsArr[j].PosX, DesDummeyObjectsArr[j].PosY, DesDummeyObjectsArr[j].PosZ));
						textWriter.WriteLine("\tQuaternion: " + string.Format("{0:F6} {1:F6} {2:F6} {3:F6}", DesDummeyObjectsArr[j].QuaX, DesDummeyObjectsArr[j].QuaY, DesDummeyObjectsArr[j].QuaZ, DesDummeyObjectsArr[j].QuaBase));
						textWriter.WriteLine("\tTextureAnimation: " + string.Format("{0:F6} {1:F6} {2:F6}", DesDummeyObjectsArr[j].TexSwitch, DesDummeyObjectsArr[j].TexX, DesDummeyObjectsArr[j].TexY));
						textWriter.WriteLine("\tCustom:");
						textWriter.WriteLine("\t{");
						if (DesDummeyObjectsArr[j].CustomFlag)
						{
							if (DesDummeyObjectsArr[j].model != null)
							{
								textWriter.WriteLine("\r\tmodel = \"" + DesDummeyObjectsArr[j].model + "\"");
							}
							if (DesDummeyObjectsArr[j].name != null)
							{
								textWriter.WriteLine("\r\tname = \"" + DesDummeyObjectsArr[j].name + "\"");
							}
							if (DesDummeyObjectsArr[j].ticket != null)
							{
								textWriter.WriteLine("\r\tticket = " + DesDummeyObjectsArr[j].ticket);
							}
							if (DesDummeyObjectsArr[j].effect != null)
							{
								textWriter.WriteLine("\r\teffect = \"" + DesDummeyObjectsArr[j].effect + "\"");
							}
							if (DesDummeyObjectsArr[j].visible != null)
							{
								textWriter.WriteLine("\r\tvisible = " + DesDummeyObjectsArr[j].visible);
							}
							if (DesDummeyObjectsArr[j].billboard != null)
							{
								textWriter.WriteLine("\r\tbillboard = " + DesDummeyObjectsArr[j].billboard);
							}
							if (DesDummeyObjectsArr[j].ObjectType != null)
							{
								textWriter.WriteLine("\r\tObjectType = \"" + DesDummeyObjectsArr[j].ObjectType + "\"");
							}
							if (DesDummeyObjectsArr[j].animation != null)
							{
								textWriter.WriteLine("\r\tanimation = " + DesDummeyObjectsArr[j].animation);
								textWriter.WriteLine("\r\tdeformref = \"" + DesDummeyObjectsArr[j].deformref + "\"");
								textWriter.WriteLine("\r\tdeformsize = " + DesDummeyObjectsArr[j].deformsize);
								textWriter.WriteLine("\r\tdeformfreq = " + DesDummeyObjectsArr[j].deformfreq);
								textWriter.WriteLine("\r\tdeformrange = " + DesDummeyObjectsArr[j].deformrange);
							}
						}
						textWriter.WriteLine("\t}");
						textWriter.WriteLine("}");
					}
				}
				else
				{
					// Generated entries are placed half of xlen and ylen past beginx and beginy.
					// For example, beginx 0 and xlen 200 give centerX 100, and endz 500 gives
					// userZ 400 with D_BBox01 three lower at 397.
					float centerX = baoweihe.beginx + baoweihe.xlen / 2f;
					float centerY = baoweihe.beginy + baoweihe.ylen / 2f;
					float userZ = baoweihe.endz - 100f;
					textWriter.WriteLine("Object D_BBox01");
					textWriter.WriteLine("{");
					textWriter.WriteLine("\tPosition: " + string.Format("{0:F6} {1:F6} {2:F6}", centerX, centerY, userZ - 3f));
					// Both generated entries get the same fixed quaternion and texture-animation
					// values.
					textWriter.WriteLine("\tQuaternion: -1.000000 0.000000 0.000000 0.000000");
					textWriter.WriteLine("\tTextureAnimation: 0.000000 0.000000 0.000000");
					textWriter.WriteLine("\tCustom:");
					textWriter.WriteLine("\t{");
					textWriter.WriteLine("\tmodel=\"BBox01\"");
					textWriter.WriteLine("\t}");
					textWriter.WriteLine("}");
					textWriter.WriteLine("Object D_user01");
					textWriter.WriteLine("{");
					textWriter.WriteLine("\tPosition: " + string.Format("{0:F6} {1:F6} {2:F6}", centerX, centerY, userZ));
					textWriter.WriteLine("\tQuaternion: -1.000000 0.000000 0.000000 0.000000");
					textWriter.WriteLine("\tTextureAnimation: 0.000000 0.000000 0.000000");
					textWriter.WriteLine("\tCustom:");
					textWriter.WriteLine("\t{");
					textWriter.WriteLine("\tname=\"user01\"");
					textWriter.WriteLine("\t}");
					textWriter.WriteLine("}");
				}
				textWriter.Flush();
				textWriter.Close();
				return true;
			}
		}

		/// <summary>
		/// readCOB2 stores its results in this instance's fields, while readCOB writes into the
		/// shared baoweihe and boxcob.
		/// </summary>
		public class COB2TXT
		{
			/// <summary>
			/// One int array for each record in the cell list, kept in file order.
			/// </summary>
			public List<int[]> content;

			/// <summary>
			/// The nine floats that follow the int header, which writeCOBTxt2 prints in three
			/// groups of three.
			/// </summary>
			public float[] pos;

			/// <summary>
			/// The four ints after the 10 leading bytes, in the order readCOB assigns to xnum,
			/// ynum, znum and xyznum.
			/// </summary>
			public int[] headArry;

			public TextWriter writer;

			public BinaryReader reader;

			public StreamReader stream;

			public COB2TXT()
			{
				headArry = new int[4];
				pos = new float[9];
				content = new List<int[]>();
			}

			/// <summary>
			/// The fixed header is 62 bytes (10 + 4×4 + 9×4), read little-endian as BinaryReader
			/// does. Cell records follow in z, then y, then x order, each one a count followed by
			/// that many ints. boxcob gets one extra slot per axis, so the index znum exists but is
			/// never filled.
			/// </summary>
			public void readCOB(string path)
			{
				stream = new StreamReader(path);
				reader = new BinaryReader(stream.BaseStream);
				reader.ReadBytes(10);
				baoweihe.xnum = reader.ReadInt32();
				baoweihe.ynum = reader.ReadInt32();
				baoweihe.znum = reader.ReadInt32();
				baoweihe.xyznum = reader.ReadInt32();
				baoweihe.xlen = reader.ReadSingle();
				baoweihe.ylen = reader.ReadSingle();
				baoweihe.zlen = reader.ReadSingle();
				baoweihe.beginx = reader.ReadSingle();
				baoweihe.beginy = reader.ReadSingle();
				baoweihe.beginz = reader.ReadSingle();
				baoweihe.endx = reader.ReadSingle();
				baoweihe.endy = reader.ReadSingle();
				baoweihe.endz = reader.ReadSingle();
				boxcob = new BoxCob[baoweihe.znum + 1, baoweihe.ynum + 1, baoweihe.xnum + 1];
				if (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					for (int i = 0; i < baoweihe.znum; i++)
					{
						for (int j = 0; j < baoweihe.ynum; j++)
						{
							for (int k = 0; k < baoweihe.xnum; k++)
							{
								// Once the stream is used up, every remaining cell is skipped and
								// keeps AllNumber 0 and a null NumberArr.
								if (reader.BaseStream.Position >= reader.BaseStream.Length)
								{
									continue;
								}
								boxcob[i, j, k].AllNumber = reader.ReadInt32();
								// The list is created only for a positive count, and for zero or a
								// negative count the inner loop does not run.
								if (boxcob[i, j, k].AllNumber > 0)
								{
									boxcob[i, j, k].NumberArr = new List<int>();
								}
								for (int l = 0; l < boxcob[i, j, k].AllNumber; l++)
								{
									if (reader.BaseStream.Position < reader.BaseStream.Length)
									{
										boxcob[i, j, k].NumberArr.Add(reader.ReadInt32());
									}
								}
							}
						}
					}
				}
				reader.Close();
			}

			/// <summary>
			/// Reads the same 62-byte header into headArry and pos. It then reads records until the
			/// stream ends, without checking the grid counts, so content gets one entry per record
			/// however many cells the header declares.
			/// </summary>
			public void readCOB2(string path)
			{
				stream = new StreamReader(path);
				reader = new BinaryReader(stream.BaseStream);
				reader.ReadBytes(10);
				int headIndex = 0;
				if (0 < headArry.Length)
				{
					do
					{
						headArry[headIndex] = reader.ReadInt32();
						headIndex++;
					}
					while (headIndex < headArry.Length);
				}
				int posIndex = 0;
				if (0 < pos.Length)
				{
					do
					{
						pos[posIndex] = reader.ReadSingle();
						posIndex++;
					}
					while (posIndex < pos.Length);
				}
				if (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					do
					{
						int faceCount = reader.ReadInt32();
						// A negative count read from the file makes this allocation throw.
						int[] faces = new int[faceCount];
						int faceIndex = 0;
						if (0 < faceCount)
						{
							do
							{
								faces[faceIndex] = reader.ReadInt32();
								faceIndex++;
							}
							while (faceIndex < faceCount);
						}
						content.Add(faces);
					}
					while (reader.BaseStream.Position < reader.BaseStream.Length);
				}
				reader.Close();
			}

			/// <summary>
			/// Needs readCOB to have run first, since it prints baoweihe and every boxcob cell
			/// within the three counts.
			/// </summary>
			public bool writeCOBTxt(string outpath)
			{
				TextWriter textWriter = new StreamWriter(outpath);
				if (textWriter == null)
				{
					return false;
				}
				textWriter.Write("烛火说明：cob文件的文本表现形式,数据与cob文件对应\r\n初次编译时间:2021年4月12日17:01:32!\r\n");
				textWriter.WriteLine("COB详细信息");
				textWriter.Write("1.文件头: COL V1.0 <byte*10>");
				textWriter.WriteLine();
				// The product on this line is computed from the three counts, not taken from the
				// stored xyznum.
				textWriter.Write("2.包围盒XYZ分割数目和乘积<int*4>:" + baoweihe.xnum + " " + baoweihe.ynum + " " + baoweihe.znum + " " + (baoweihe.xnum * baoweihe.ynum * baoweihe.znum));
				textWriter.WriteLine();
				// The step line prints the xlen, ylen and zlen steps read from the file.
				textWriter.Write("3.切割步距 " + baoweihe.xlen + " <float*3>:");
				textWriter.WriteLine(baoweihe.xlen + " " + baoweihe.ylen + " " + baoweihe.zlen);
				textWriter.Write("4.包围盒起点坐标(XYZ): ");
				textWriter.WriteLine(baoweihe.beginx + " " + baoweihe.beginy + " " + baoweihe.beginz);
				textWriter.Write("5.包围盒终点坐标(XYZ): ");
				textWriter.WriteLine(baoweihe.endx + " " + baoweihe.endy + " " + baoweihe.endz);
				textWriter.WriteLine("6.主体列表:〖总面数〗 (实体编号......):");
				for (int i = 0; i < baoweihe.znum; i++)
				{
					for (int j = 0; j < baoweihe.ynum; j++)
					{
						int x = 0;
						while (x < baoweihe.xnum)
						{
							// Coordinates are printed in decimal as z.y.x, and the count and ids
							// in hex. For example, cell 0,1,2 holding ids 3 and 10 prints
							// 0.1.2->〖2〗 〔 3 A 〕.
							textWriter.Write(i + "." + j + "." + x + "->〖" + boxcob[i, j, x].AllNumber.ToString("X") + "〗 〔 ");
							for (int k = 0; k < boxcob[i, j, x].AllNumber; k++)
							{
								textWriter.Write(boxcob[i, j, x].NumberArr[k].ToString("X") + " ");
							}
							textWriter.WriteLine("〕");
							x++;
						}
					}
				}
				textWriter.Flush();
				textWriter.Close();
				return true;
			}

			/// <summary>
			/// Needs readCOB2 to have run first: it prints headArry, then pos, then one line for
			/// each content record.
			/// </summary>
			public void writeCOBTxt2(string outpath)
			{
				writer = new StreamWriter(outpath);
				writer.Write("1.文件头: COL V1.0 <byte*10>");
				writer.WriteLine();
				int headIndex = 0;
				writer.Write("2.包围盒XYZ分割数和乘积<int*4>: X Y Z X*Y*Z\r\n\t");
				if (0 < headArry.Length)
				{
					do
					{
						writer.Write(headArry[headIndex]);
						writer.Write(" ");
						headIndex++;
					}
					while (headIndex < headArry.Length);
				}
				writer.WriteLine();
				int posIndex = 0;
				if (0 < pos.Length)
				{
					writer.Write("3.包围盒步距<float*3>(XYZ):\r\n\t");
					// The groups split pos at indices 3 and 6, which relies on the nine slots that
					// the constructor allocates.
					do
					{
						writer.Write(pos[posIndex]);
						writer.Write(" ");
						posIndex++;
					}
					while (posIndex < 3);
					writer.Write("\r\n4.包围盒左下角顶点<float*3>(XYZ):\r\n\t");
					do
					{
						writer.Write(pos[posIndex]);
						writer.Write(" ");
						posIndex++;
					}
					while (posIndex < 6);
					writer.Write("\r\n5.包围盒右上角顶点(XYZ):\r\n\t");
					do
					{
						writer.Write(pos[posIndex]);
						writer.Write(" ");
						posIndex++;
					}
					while (posIndex < pos.Length);
				}
				writer.WriteLine();
				int cell = 0;
				if (0 < content.Count)
				{
					do
					{
						// The record index and length are printed in hex, and each id is printed
						// plus one. For example, record 11 holding ids 0 and 15 prints B->(2 1 10
						// ).
						writer.Write(cell.ToString("X") + "->");
						writer.Write("(");
						writer.Write(content[cell].Length.ToString("X"));
						writer.Write(" ");
						int faceIndex = 0;
						if (0 < content[cell].Length)
						{
							do
							{
								writer.Write((content[cell][faceIndex] + 1).ToString("X"));
								writer.Write(" ");
								faceIndex++;
							}
							while (faceIndex < content[cell].Length);
						}
						writer.Write(")");
						writer.WriteLine();
						cell++;
					}
					while (cell < content.Count);
				}
				writer.Flush();
				writer.Close();
			}
		}
	}
}
