/*
 * Reads and writes a mesh model in two layouts: line-based text, and binary with a fixed ASCII tag
 * and length-prefixed strings. ReadGMCData and ReadGMBData fill texture names, shader records and
 * scene objects with their vertices and faces. WriteGMC and WriteGMB emit the same fields in the
 * same order, so a model loaded from either layout can be saved in the other. Both readers append
 * to the static TexturesNames list without clearing it, so a load must start from an empty list.
 * The nested METEORDES part resets every entry of two placement arrays in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Drawing.Imaging;

namespace GMB编辑工具
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Both readers fill this in file order, and both writers emit its first TexturesCount
        /// entries. Nothing here clears it, so a second load appends a second set of names after
        /// the first.
        /// </summary>
        public static List<string> TexturesNames = new List<string>();       //六个字符串记录总装载贴图名信息        
        /// <summary>
        /// Only ReadGMBData fills this list, with the same names it adds to TexturesNames. Later
        /// edits to TexturesNames therefore leave this list holding the names as loaded.
        /// </summary>
        public static List<string> TexturesNamesOLD = new List<string>();    //六个字符串记录装载贴图名信息        
        public static List<string> TexturesNamesNew = new List<string>();    //六个字符串记录装载贴图名信息        
        public static List<string> RealCobListName = new List<string>();     //六个字符串记录真烛列表名        
        public static List<string> effectListName = new List<string>();      //六个字符串记录光效列表名        
        public static List<string> visibleListName = new List<string>();     //六个字符串记录可后期设置显示列表名        
        public static List<string> billboardListName = new List<string>();   //六个字符串记录广告牌列表名        
        public static List<string> ObjectTypeListName = new List<string>();  //六个字符串记录物件类型列表名        
        public static List<string> animationListName = new List<string>();   //六个字符串记录动画播放列表名        
        public static List<int> RealCobListNum = new List<int>();            //六个ui后缀真烛索引列表名        
        public static List<int> BlendFogListNum = new List<int>();           //六个ui后缀天气混合索引列表名        
        public static List<int> BlendFloorListNum = new List<int>();         //六个ui后缀地面混合索引列表名        
        public static List<int> BlendShadowListNum = new List<int>();        //六个ui后缀特效混合索引列表名        
        public static List<string> BlendFogListNames = new List<string>();   //六个ui后缀天气永久烛列表名        
        public static List<string> BlendFloorListNames = new List<string>(); //六个ui后缀地面永久烛索引列表名        
        public static List<string> BlendShadowListNames = new List<string>();//六个ui后缀特效永久烛索引列表名
        public static List<string> BlendFogListTexData = new List<string>();   //六个ui后缀数据        
        public static List<string> BlendFloorListTexData = new List<string>(); //六个ui后缀数据        
        public static List<string> BlendShadowListTexData = new List<string>();//六个ui后缀数据
        /// <summary>
        /// strParam, CustomFlag and CfgNameList each have nine slots, so an index into one can be
        /// used to address the others.
        /// </summary>
        public static string[] strParam = new string[9];                      //附加九个特性cfg数据
        public static string[] CustomFlag = new[] { "[实体模前缀]", "[effect]", "[visible]", "[billboard]", "[ObjectType]", "[animation]", "[雾化贴图]", "[混合贴图]", "[预留位置]" };  //附加九个特性
        /// <summary>
        /// The array starts as nine null references. Each slot needs its own list assigned before
        /// anything is added to it.
        /// </summary>
        public static List<string>[] CfgNameList = new List<string>[9];     //附加九个特性清单
        private static Baoweihe baoweihe;                                    //包围盒
        private static string baoweiheName = "";                             //包围盒模型名
        //模型基础数据
        public class METEORMODEL
        {
            /// <summary>
            /// Parses the text layout by position rather than by keyword. It skips to the
            /// "Textures" header, collects names up to the closing brace, then reads the Shaders
            /// block and each Object block line by line in a fixed order. StreamReader.ReadLine
            /// returns null at end of file, so a file missing any expected line throws on the next
            /// Trim or Split instead of returning false.
            /// </summary>
            public bool ReadGMCData(string path)
            {
                TextReader textReader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read));
                string tempStr = "";
                while (true)
                {
                    tempStr = textReader.ReadLine();
                    // Splitting on single spaces means a header such as "Textures 3" gives ss[0]
                    // == "Textures". The same line with leading spaces gives an empty first token
                    // and is skipped, so the header must start at column 0, as WriteGMC writes it.
                    // The "#" header lines that WriteGMC writes are passed over by this loop.
                    string[] ss = tempStr.Split(new[] { ' ' });
                    if (ss[0] == "Textures")
                        break;
                }
                // The count comes from the header, but the loop below adds names until it reaches
                // "}". The list length therefore follows the braces, not this number.
                TexturesCount = int.Parse(tempStr.Split(new[] { ' ' })[1]);
                while ("{" != textReader.ReadLine().Trim().Substring(0, 1));
                tempStr = textReader.ReadLine().Trim();
                while (tempStr != "}")
                {
                    TexturesNames.Add(tempStr);
                    tempStr = textReader.ReadLine().Trim();
                }//1.记录贴图表
                // The line after the texture block's "}" must hold "Shaders N". If no "Shaders"
                // token is found, ShaderCount keeps whatever value it already had.
                tempStr = textReader.ReadLine();
                string[] str = tempStr.Split(new[] { ' ' });
                for (int j = 0; j < str.Length; j++)
                {
                    if (str[j] == "Shaders")
                    {
                        ShaderCount = int.Parse(str[j + 1]);
                        break;
                    }
                }//2.定位摄影信息
                ShadersArr = new ShaderInfo[ShaderCount];
                for (int i = 0; i < ShaderCount; i++)
                {
                    // Each shader block is "shader i", "{", then Texture, TwoSide, Blend and
                    // Opaque lines in that order, then "}" (consumed below). The leading keyword
                    // of each line is never checked, so reordered lines are parsed into the wrong
                    // fields.
                    textReader.ReadLine(); textReader.ReadLine();
                    tempStr = textReader.ReadLine();
                    // Trim drops the two-space indent, so str[0] is the keyword and str[1] the
                    // first value. Each Replace turns a run of n spaces into ceil(n/2), so five
                    // passes collapse runs of up to 32 spaces: 3 spaces become 2, then 1. Longer
                    // runs leave empty tokens that shift the indexes.
                    str = tempStr.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(new[] { ' ' });
                    // Only token 2 is kept as the texture text, so a value containing a space is
                    // cut at that space.
                    ShadersArr[i].TextureArg0 = int.Parse(str[1]); ShadersArr[i].TextureArg1 = str[2];
                    tempStr = textReader.ReadLine();
                    str = tempStr.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(new[] { ' ' });
                    ShadersArr[i].TwoSideArg0 = int.Parse(str[1]);
                    tempStr = textReader.ReadLine();
                    str = tempStr.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(new[] { ' ' });
                    ShadersArr[i].BlendArg0 = str[1]; ShadersArr[i].BlendArg1 = str[2]; ShadersArr[i].BlendArg2 = str[3];
                    tempStr = textReader.ReadLine();
                    str = tempStr.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(new[] { ' ' });
                    // Single.Parse uses the current culture, as does the F3 formatting in
                    // WriteGMC. Decimal separators therefore match only when the file is written
                    // and read under the same culture.
                    ShadersArr[i].OpaqueArg0 = Single.Parse(str[1]);
                    textReader.ReadLine();
                }//3.记录摄影信息
                tempStr = textReader.ReadLine().Trim();
                str = tempStr.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(new[] { ' ' });
                // Expects "SceneObjects N DummeyObjects M", so the two counts are tokens 1 and 3.
                SceneObjectsCount = int.Parse(str[1]); DummeyObjectsCount = int.Parse(str[3]);
                tempStr = textReader.ReadLine().Trim();
                str = tempStr.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(new[] { ' ' });
                VerticesCount = int.Parse(str[1]); FacesCount = int.Parse(str[3]);
                // Sized exactly to the object count here, whereas ReadGMBData allocates one extra
                // slot.
                SceneObjectsArr = new SenceObject[SceneObjectsCount];
                for (int i = 0; i < SceneObjectsCount; i++)
                {
                    // Reads "Object name" and keeps token 1 as the name, so only the first word of
                    // a multi-word name survives. The "{" line after it is skipped unread.
                    tempStr = textReader.ReadLine().Trim();
                    str = tempStr.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(new[] { ' ' });
                    SceneObjectsArr[i].name = str[1];
                    textReader.ReadLine();
                    tempStr = textReader.ReadLine().Trim();
                    str = tempStr.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(new[] { ' ' });
                    SceneObjectsArr[i].VerticesNum = int.Parse(str[1]); SceneObjectsArr[i].FacesNum = int.Parse(str[3]);
                    SceneObjectsArr[i].VerticesArr = new Vertice[SceneObjectsArr[i].VerticesNum];
                    SceneObjectsArr[i].FacesArr = new Face[SceneObjectsArr[i].FacesNum];
                    for (int j = 0; j < SceneObjectsArr[i].VerticesNum; j++)
                    {
                        tempStr = textReader.ReadLine().Trim();
                        str = tempStr.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(new[] { ' ' });
                        // Vertex lines are "v x y z n nx ny nz c c1 c2 c3 c4 t t1 t2". Tokens 0,
                        // 4, 8 and 13 are the letter markers and are stepped over by index.
                        // Position is 1 to 3, normal 5 to 7, colour 9 to 12 and texture
                        // coordinates 14 to 15.
                        SceneObjectsArr[i].VerticesArr[j].x = Single.Parse(str[1]); SceneObjectsArr[i].VerticesArr[j].y = Single.Parse(str[2]); SceneObjectsArr[i].VerticesArr[j].z = Single.Parse(str[3]);
                        SceneObjectsArr[i].VerticesArr[j].nx = Single.Parse(str[5]); SceneObjectsArr[i].VerticesArr[j].ny = Single.Parse(str[6]); SceneObjectsArr[i].VerticesArr[j].nz = Single.Parse(str[7]);
                        SceneObjectsArr[i].VerticesArr[j].c1 = Int32.Parse(str[9]); SceneObjectsArr[i].VerticesArr[j].c2 = Int32.Parse(str[10]); SceneObjectsArr[i].VerticesArr[j].c3 = Int32.Parse(str[11]); SceneObjectsArr[i].VerticesArr[j].c4 = Int32.Parse(str[12]);//c的范围是0-255
                        SceneObjectsArr[i].VerticesArr[j].t1 = Single.Parse(str[14]); SceneObjectsArr[i].VerticesArr[j].t2 = Single.Parse(str[15]);
                    }
                    for (int j = 0; j < SceneObjectsArr[i].FacesNum; j++)
                    {
                        tempStr = textReader.ReadLine().Trim();
                        str = tempStr.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(new[] { ' ' });
                        // Face lines are "f shader v1 v2 v3 fx fy fz". Token 1 is the shader index
                        // and tokens 2 to 4 are vertex indices within this object.
                        SceneObjectsArr[i].FacesArr[j].shaderIndex = Int32.Parse(str[1]);
                        SceneObjectsArr[i].FacesArr[j].v1 = Int32.Parse(str[2]); SceneObjectsArr[i].FacesArr[j].v2 = Int32.Parse(str[3]); SceneObjectsArr[i].FacesArr[j].v3 = Int32.Parse(str[4]);
                        SceneObjectsArr[i].FacesArr[j].fx = Single.Parse(str[5]); SceneObjectsArr[i].FacesArr[j].fy = Single.Parse(str[6]); SceneObjectsArr[i].FacesArr[j].fz = Single.Parse(str[7]);
                    }
                    // Consumes the "}" that WriteGMC writes after each object's faces, which
                    // leaves the reader on the next "Object" line.
                    textReader.ReadLine();//跳过空空行
                }
                textReader.Close();
                return true;
            }
            /// <summary>
            /// Reads the binary layout in the same order WriteGMB writes it. The reader is
            /// little-endian, and each string is an Int32 byte length followed by that many ASCII
            /// bytes. Besides the main arrays, it copies texture names into TexturesNamesOLD and
            /// copies each face's shader index and each object's face count into
            /// SceneObjectsArrOLD.
            /// </summary>
            public bool ReadGMBData(string path)
            {
                // Only the StreamReader's underlying stream is used. Nothing is read through the
                // StreamReader itself, so its buffer stays empty and the BinaryReader sees the
                // file from byte 0.
                StreamReader Binfile = new StreamReader(path);
                BinaryReader binaryReaders = new BinaryReader(Binfile.BaseStream);
                // Skips the 10-byte tag without checking its content. The tag has no length
                // prefix, matching the raw bytes WriteGMB writes.
                binaryReaders.ReadBytes("GMDL V1.00".Length);

                TexturesCount = binaryReaders.ReadInt32();
                for (int i = 0; i < TexturesCount; i++)
                {
                    int nameLen = binaryReaders.ReadInt32();
                    string nowStr = System.Text.Encoding.ASCII.GetString(binaryReaders.ReadBytes(nameLen));
                    // Each name goes into both lists, and neither list is cleared first.
                    TexturesNames.Add(nowStr);//旧表
                    TexturesNamesOLD.Add(nowStr);//旧表
                }//1.记录贴图表

                ShaderCount = binaryReaders.ReadInt32();
                // One slot past ShaderCount is left at its default. The writers loop only up to
                // ShaderCount, so that slot is never saved.
                ShadersArr = new ShaderInfo[ShaderCount + 1];
                for (int i = 0; i < ShaderCount; i++)
                {
                    ShadersArr[i].TextureArg0 = binaryReaders.ReadInt32();
                    int nameLen = binaryReaders.ReadInt32();
                    string nowStr = System.Text.Encoding.ASCII.GetString(binaryReaders.ReadBytes(nameLen));
                    ShadersArr[i].TextureArg1 = nowStr;
                    // TwoSide is stored as a single byte, so values read back are always 0 to 255.
                    ShadersArr[i].TwoSideArg0 = binaryReaders.ReadByte();
                    nameLen = binaryReaders.ReadInt32();
                    nowStr = System.Text.Encoding.ASCII.GetString(binaryReaders.ReadBytes(nameLen));
                    // The three blend values are stored as one string joined by single spaces. A
                    // stored string with fewer than three tokens throws IndexOutOfRangeException
                    // below.
                    string[] str = nowStr.Split(new[] { ' ' });
                    ShadersArr[i].BlendArg0 = str[0];
                    ShadersArr[i].BlendArg1 = str[1];
                    ShadersArr[i].BlendArg2 = str[2];
                    ShadersArr[i].OpaqueArg0 = binaryReaders.ReadSingle();
                }//3.记录摄影信
                SceneObjectsCount = binaryReaders.ReadInt32();
                DummeyObjectsCount = binaryReaders.ReadInt32();
                VerticesCount = binaryReaders.ReadInt32();
                FacesCount = binaryReaders.ReadInt32();
                // Both arrays get a spare final slot. In the OLD array, each object keeps only its
                // face count and each face only its shader index; name, vertices and face vertex
                // data stay at their defaults.
                SceneObjectsArr = new SenceObject[SceneObjectsCount + 1];
                SceneObjectsArrOLD = new SenceObject[SceneObjectsCount + 1];
                //旧表写入
                for (int i = 0; i < SceneObjectsCount; i++)
                {
                    int nameLen = binaryReaders.ReadInt32();
                    string nowStr = System.Text.Encoding.ASCII.GetString(binaryReaders.ReadBytes(nameLen));

                    SceneObjectsArr[i].name = nowStr;
                    SceneObjectsArr[i].VerticesNum = binaryReaders.ReadInt32();
                    SceneObjectsArr[i].FacesNum = binaryReaders.ReadInt32();
                    SceneObjectsArrOLD[i].FacesNum = SceneObjectsArr[i].FacesNum;
                    SceneObjectsArr[i].VerticesArr = new Vertice[SceneObjectsArr[i].VerticesNum];
                    SceneObjectsArr[i].FacesArr = new Face[SceneObjectsArr[i].FacesNum];
                    SceneObjectsArrOLD[i].FacesArr = new Face[SceneObjectsArr[i].FacesNum];
                    for (int j = 0; j < SceneObjectsArr[i].VerticesNum; j++)
                    {
                        SceneObjectsArr[i].VerticesArr[j].x = binaryReaders.ReadSingle();
                        SceneObjectsArr[i].VerticesArr[j].y = binaryReaders.ReadSingle();
                        SceneObjectsArr[i].VerticesArr[j].z = binaryReaders.ReadSingle();
                        SceneObjectsArr[i].VerticesArr[j].nx = binaryReaders.ReadSingle();
                        SceneObjectsArr[i].VerticesArr[j].ny = binaryReaders.ReadSingle();
                        SceneObjectsArr[i].VerticesArr[j].nz = binaryReaders.ReadSingle();
                        // Each colour channel is one byte on disk, so values range from 0 to 255.
                        SceneObjectsArr[i].VerticesArr[j].c1 = binaryReaders.ReadByte();
                        SceneObjectsArr[i].VerticesArr[j].c2 = binaryReaders.ReadByte();
                        SceneObjectsArr[i].VerticesArr[j].c3 = binaryReaders.ReadByte();
                        SceneObjectsArr[i].VerticesArr[j].c4 = binaryReaders.ReadByte();
                        SceneObjectsArr[i].VerticesArr[j].t1 = binaryReaders.ReadSingle();
                        SceneObjectsArr[i].VerticesArr[j].t2 = binaryReaders.ReadSingle();
                    }
                    for (int j = 0; j < SceneObjectsArr[i].FacesNum; j++)
                    {
                        // The chained assignment stores the same shader index in both the OLD and
                        // current face arrays.
                        SceneObjectsArrOLD[i].FacesArr[j].shaderIndex = SceneObjectsArr[i].FacesArr[j].shaderIndex = binaryReaders.ReadInt32();
                        SceneObjectsArr[i].FacesArr[j].v1 = binaryReaders.ReadInt32();
                        SceneObjectsArr[i].FacesArr[j].v2 = binaryReaders.ReadInt32();
                        SceneObjectsArr[i].FacesArr[j].v3 = binaryReaders.ReadInt32();
                        SceneObjectsArr[i].FacesArr[j].fx = binaryReaders.ReadSingle();
                        SceneObjectsArr[i].FacesArr[j].fy = binaryReaders.ReadSingle();
                        SceneObjectsArr[i].FacesArr[j].fz = binaryReaders.ReadSingle();
                    }
                }
                // Records the total file size in bytes taken from the stream length, not the
                // number of bytes actually consumed.
                maxLength = binaryReaders.BaseStream.Length;
                binaryReaders.Close();
                return true;
            }
            /// <summary>
            /// Writes the text layout that ReadGMCData expects. The layout is "#" header lines, the
            /// Textures block, each shader block, the two count lines, then one brace-enclosed
            /// Object block per scene object. Indents are two spaces, which the reader trims away.
            /// </summary>
            public bool WriteGMC(string path)
            {
                string timeStr = "";                                           //缓存文本
                string nowStr = ""; int i, j;
                //时间戳获取
                timeStr = System.DateTime.Now.ToString();//字符串
                for (i = 0; i < TexturesCount; i++)
                {
                    TexturesNames[i] = TexturesNames[i];
                }
                // The StreamWriter constructor creates the file or truncates an existing one
                // before anything is written.
                StreamWriter sw = new StreamWriter(path); if (sw == null) { return false; }//GMC - M Game Model Converted
                sw.WriteLine("# GMC File");
                sw.WriteLine("# The function is realized by Lin Qiao");
                sw.WriteLine("# First compile time: 2021/2/20");
                sw.WriteLine("# Last modification time of file: " + timeStr);
                sw.WriteLine("Textures " + TexturesCount);
                sw.WriteLine("{");
                for (i = 0; i < TexturesCount; i++)
                {
                    sw.WriteLine("  " + TexturesNames[i]);
                }
                sw.WriteLine("}");
                sw.WriteLine("Shaders " + ShaderCount);
                for (i = 0; i < ShaderCount; i++)
                {
                    sw.WriteLine("shader " + i);
                    sw.WriteLine("{");
                    sw.WriteLine("  Texture " + ShadersArr[i].TextureArg0 + " " + ShadersArr[i].TextureArg1);
                    sw.WriteLine("  TwoSide " + ShadersArr[i].TwoSideArg0);
                    sw.WriteLine("  Blend " + ShadersArr[i].BlendArg0 + " " + ShadersArr[i].BlendArg1 + " " + ShadersArr[i].BlendArg2);
                    // F3 rounds to three decimals, so an opacity of 0.12345 is written as "0.123"
                    // and reads back as 0.123. The same rounding applies to positions, normals,
                    // texture coordinates and face values below.
                    sw.WriteLine("  Opaque " + String.Format("{0:F3}", ShadersArr[i].OpaqueArg0));
                    sw.WriteLine("}");
                }
                // These totals are written from the stored counts, not recomputed from the arrays.
                sw.WriteLine("SceneObjects " + SceneObjectsCount + " DummeyObjects " + DummeyObjectsCount);
                sw.WriteLine("Vertices " + VerticesCount + " Faces " + FacesCount);
                for (i = 0; i < SceneObjectsCount; i++)
                {
                    nowStr = "";
                    sw.WriteLine("Object " + SceneObjectsArr[i].name);
                    sw.WriteLine("{");
                    sw.WriteLine("  Vertices " + SceneObjectsArr[i].VerticesNum + " Faces " + SceneObjectsArr[i].FacesNum);
                    for (j = 0; j < SceneObjectsArr[i].VerticesNum; j++)
                    {
                        // Colours use F0, so an integer 200 is written as "200". Single-letter
                        // markers sit at the token positions ReadGMCData skips.
                        nowStr = string.Format("  v {0:F3} {1:F3} {2:F3} n {3:F3} {4:F3} {5:F3} c {6:F0} {7:F0} {8:F0} {9:F0} t {10:F3} {11:F3}",
                            SceneObjectsArr[i].VerticesArr[j].x, SceneObjectsArr[i].VerticesArr[j].y, SceneObjectsArr[i].VerticesArr[j].z,
                            SceneObjectsArr[i].VerticesArr[j].nx, SceneObjectsArr[i].VerticesArr[j].ny, SceneObjectsArr[i].VerticesArr[j].nz,
                            SceneObjectsArr[i].VerticesArr[j].c1, SceneObjectsArr[i].VerticesArr[j].c2, SceneObjectsArr[i].VerticesArr[j].c3, SceneObjectsArr[i].VerticesArr[j].c4,
                            SceneObjectsArr[i].VerticesArr[j].t1, SceneObjectsArr[i].VerticesArr[j].t2);
                        sw.WriteLine(nowStr);
                    }
                    for (j = 0; j < SceneObjectsArr[i].FacesNum; j++)
                    {
                        nowStr = string.Format("  f {0:F0} {1:F0} {2:F0} {3:F0} {4:F3} {5:F3} {6:F3}", SceneObjectsArr[i].FacesArr[j].shaderIndex, SceneObjectsArr[i].FacesArr[j].v1, SceneObjectsArr[i].FacesArr[j].v2, SceneObjectsArr[i].FacesArr[j].v3,
                            SceneObjectsArr[i].FacesArr[j].fx, SceneObjectsArr[i].FacesArr[j].fy, SceneObjectsArr[i].FacesArr[j].fz);
                        sw.WriteLine(nowStr);
                    }
                    sw.WriteLine("}");
                }
                sw.Flush();
                sw.Close();
                return true;
            }
            /// <summary>
            /// Mirrors ReadGMBData field by field. A change to either method's order or widths must
            /// be made in the other too, or a saved file will no longer load.
            /// </summary>
            public bool WriteGMB(string path)
            {
                StreamWriter Binfiles = new StreamWriter(path);
                BinaryWriter binaryWriters = new BinaryWriter(Binfiles.BaseStream);

                if (binaryWriters == null) { return false; }

                // The tag is written as raw ASCII bytes with no length prefix, matching the fixed
                // 10-byte skip in the reader.
                binaryWriters.Write(System.Text.Encoding.ASCII.GetBytes("GMDL V1.00"));
                // BitConverter.GetBytes uses the machine's byte order. Files match the reader's
                // little-endian ReadInt32 when written on a little-endian host.
                binaryWriters.Write(System.BitConverter.GetBytes(TexturesCount));
                for (int i = 0; i < TexturesCount; i++)
                {
                    // The prefix counts characters, while the bytes come from ASCII encoding. The
                    // two agree for names made only of ASCII characters.
                    binaryWriters.Write(System.BitConverter.GetBytes(TexturesNames[i].Length));
                    binaryWriters.Write(System.Text.Encoding.ASCII.GetBytes(TexturesNames[i]));
                }
                binaryWriters.Write(System.BitConverter.GetBytes(ShaderCount));
                for (int i = 0; i < ShaderCount; i++)
                {
                    binaryWriters.Write(System.BitConverter.GetBytes(ShadersArr[i].TextureArg0));
                    binaryWriters.Write(System.BitConverter.GetBytes(ShadersArr[i].TextureArg1.Length));
                    binaryWriters.Write(System.Text.Encoding.ASCII.GetBytes(ShadersArr[i].TextureArg1));
                    // In the default unchecked context, casting to byte keeps only the low 8 bits,
                    // so a value of 257 is stored as 1.
                    binaryWriters.Write(((byte)ShadersArr[i].TwoSideArg0));
                    // The three blend values are joined with single spaces so the reader's Split('
                    // ') returns them as three tokens.
                    string nowStr = ShadersArr[i].BlendArg0 + " " + ShadersArr[i].BlendArg1 + " " + ShadersArr[i].BlendArg2;
                    binaryWriters.Write(System.BitConverter.GetBytes(nowStr.Length));
                    binaryWriters.Write(System.Text.Encoding.ASCII.GetBytes(nowStr));
                    binaryWriters.Write(System.BitConverter.GetBytes(ShadersArr[i].OpaqueArg0));
                }
                binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsCount));
                binaryWriters.Write(System.BitConverter.GetBytes(DummeyObjectsCount));
                binaryWriters.Write(System.BitConverter.GetBytes(VerticesCount));
                binaryWriters.Write(System.BitConverter.GetBytes(FacesCount));
                for (int i = 0; i < SceneObjectsCount; i++)
                {
                    binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].name.Length));
                    binaryWriters.Write(System.Text.Encoding.ASCII.GetBytes(SceneObjectsArr[i].name));
                    binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].VerticesNum));
                    binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].FacesNum));
                    for (int j = 0; j < SceneObjectsArr[i].VerticesNum; j++)
                    {
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].VerticesArr[j].x));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].VerticesArr[j].y));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].VerticesArr[j].z));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].VerticesArr[j].nx));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].VerticesArr[j].ny));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].VerticesArr[j].nz));
                        // Colour channels are truncated to one byte each in the same way as
                        // TwoSide.
                        binaryWriters.Write((byte)SceneObjectsArr[i].VerticesArr[j].c1);
                        binaryWriters.Write((byte)SceneObjectsArr[i].VerticesArr[j].c2);
                        binaryWriters.Write((byte)SceneObjectsArr[i].VerticesArr[j].c3);
                        binaryWriters.Write((byte)SceneObjectsArr[i].VerticesArr[j].c4);
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].VerticesArr[j].t1));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].VerticesArr[j].t2));
                    }
                    for (int j = 0; j < SceneObjectsArr[i].FacesNum; j++)
                    {
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].FacesArr[j].shaderIndex));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].FacesArr[j].v1));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].FacesArr[j].v2));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].FacesArr[j].v3));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].FacesArr[j].fx));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].FacesArr[j].fy));
                        binaryWriters.Write(System.BitConverter.GetBytes(SceneObjectsArr[i].FacesArr[j].fz));
                    }
                }
                binaryWriters.Flush();
                // Closing the BinaryWriter also closes the underlying file stream.
                binaryWriters.Close();

                return true;
            }
        }
        //状态数据
        public partial class METEORDES
        {
            /// <summary>
            /// Resets every element of both placement arrays in place. Numeric fields become 0, the
            /// flag becomes false and string or reference fields become null. The arrays themselves
            /// keep their length, so they must already be allocated, and the method always returns
            /// true.
            /// </summary>
            public bool EmptyDesBuff()
            {
                for (int i = 0; i < DesSceneObjectsArr.Length; i++) { DesSceneObjectsArr[i].modname = null; DesSceneObjectsArr[i].PosX = 0; DesSceneObjectsArr[i].PosY = 0; DesSceneObjectsArr[i].PosZ = 0;/*4*/DesSceneObjectsArr[i].QuaX = 0; DesSceneObjectsArr[i].QuaY = 0; DesSceneObjectsArr[i].QuaZ = 0;/*7*/DesSceneObjectsArr[i].QuaBase = 0;/*8*/DesSceneObjectsArr[i].TexSwitch = 0; DesSceneObjectsArr[i].TexX = 0; DesSceneObjectsArr[i].TexY = 0; DesSceneObjectsArr[i].CustomFlag = false;/*11*/DesSceneObjectsArr[i].model = null; DesSceneObjectsArr[i].name = null; DesSceneObjectsArr[i].ticket = null;/*14*/DesSceneObjectsArr[i].effect = null; DesSceneObjectsArr[i].visible = null; DesSceneObjectsArr[i].billboard = null; DesSceneObjectsArr[i].ObjectType = null; DesSceneObjectsArr[i].animation = null;/*19*/DesSceneObjectsArr[i].deformref = null; DesSceneObjectsArr[i].deformsize = null; DesSceneObjectsArr[i].deformfreq = null; DesSceneObjectsArr[i].deformrange = null; }
                for (int i = 0; i < DesDummeyObjectsArr.Length; i++) { DesDummeyObjectsArr[i].modname = null; DesDummeyObjectsArr[i].PosX = 0; DesDummeyObjectsArr[i].PosY = 0; DesDummeyObjectsArr[i].PosZ = 0;/*4*/DesDummeyObjectsArr[i].QuaX = 0; DesDummeyObjectsArr[i].QuaY = 0; DesDummeyObjectsArr[i].QuaZ = 0;/*7*/DesDummeyObjectsArr[i].QuaBase = 0;/*8*/DesDummeyObjectsArr[i].TexSwitch = 0; DesDummeyObjectsArr[i].TexX = 0; DesDummeyObjectsArr[i].TexY = 0; DesDummeyObjectsArr[i].CustomFlag = false;/*11*/DesDummeyObjectsArr[i].model = null; DesDummeyObjectsArr[i].name = null; DesDummeyObjectsArr[i].ticket = null;/*14*/DesDummeyObjectsArr[i].effect = null; DesDummeyObjectsArr[i].visible = null; DesDummeyObjectsArr[i].billboard = null; DesDummeyObjectsArr[i].ObjectType = null; DesDummeyObjectsArr[i].animation = null;/*19*/DesDummeyObjectsArr[i].deformref = null; DesDummeyObjectsArr[i].deformsize = null; DesDummeyObjectsArr[i].deformfreq = null; DesDummeyObjectsArr[i].deformrange = null; }
                return true;
            }
        }
        //实例化
        private METEORMODEL meteormodel = new METEORMODEL();//模型实例
        private METEORDES meteorDes = new METEORDES();//实例状态
        /// <summary>
        /// These are static fields, so every Form1 instance shares the same values.
        /// </summary>
        public static int listSwitch = 1;
        public static int beginIndex = 0;
        public static int endIndex = 1;
        public static float CutSizeNum = 100f;
        public static Boolean TwoSideFlag = false;//高级剔除开关
    }
    
}
