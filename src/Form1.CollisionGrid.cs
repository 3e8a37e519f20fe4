/*
 * Builds a uniform 3D grid over one named scene object's extent, records for each grid cell which
 * three-vertex faces of the selected scene objects touch it, and writes that grid both as a binary
 * file and as a readable text dump. GetbaoweiheInfo finds the object whose name matches the text
 * box and sets the box corners and cell counts, and initboxcob then allocates the cells and
 * positions them from those values. GetcobFaceData allocates the per-face arrays and stores each
 * face's vertices and solid flag. FaceToBox refills each face's extent and the min/max corner pair
 * that intersectBox reads, and intersectBox appends each solid face's 1-based Number to every cell
 * its extent reaches. Both writers walk the cells z, then y, then x and emit each Number minus
 * one. All methods share the form fields baoweihe, boxcob, cobfaceArr, cobfacetobox and CutSize,
 * so each step needs the fields its predecessors have set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace GMB编辑工具
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// 将物件cobface数据提取出来保存到cobfaceArr数组内
        /// </summary>
        public bool GetcobFaceData()
        {
            // Both arrays hold one slot per face across all scene objects, indexed by the running
            // counter j below. The total of all FacesNum must stay within FacesCount+1 or the
            // writes run past the end. Each call replaces both arrays, so face data from an
            // earlier call is dropped.
            cobfaceArr = new cobFace[FacesCount+1];
            cobfacetobox = new cobFaceToBox[FacesCount+1];

            if (cobfaceArr == null || cobfacetobox == null)
            {
                return false;
            }
            // j counts faces over all objects and is not reset per object, so a face's slot is its
            // position in the concatenated face lists.
            int j = 0;

            bool isSolid;
            for (int i = 0; i < SceneObjectsCount; i++)
            {
                // Solidity is decided per object, not per face: item i of CLB stands for scene
                // object i, so CLB needs at least SceneObjectsCount items or GetItemChecked
                // throws. With CBInvert checked, an unchecked object becomes solid and a checked
                // one does not.
                isSolid = this.CLB.GetItemChecked(i);

                if (this.CBInvert.Checked)
                {
                    isSolid = !isSolid;
                }
                for (int k = 0; k < SceneObjectsArr[i].FacesNum; k++)
                {
                    // Number is 1-based, so the face in slot 0 gets 1. intersectBox stores this
                    // Number in the cells, and both writers subtract 1 to get back the slot index.
                    cobfaceArr[j].Number = j + 1;
                    // isreal is what intersectBox tests before adding the face to any cell. The
                    // point fields below copy x, y, z of the face's three vertices, found by index
                    // v1, v2, v3 in the same object's VerticesArr; an index outside that array
                    // throws.
                    cobfaceArr[j].isreal = isSolid;

                    //赋值cobfaceArr的初始数据
                    cobfaceArr[j].point1x = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v1].x;
                    cobfaceArr[j].point1y = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v1].y;
                    cobfaceArr[j].point1z = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v1].z;
                    cobfaceArr[j].point2x = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v2].x;
                    cobfaceArr[j].point2y = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v2].y;
                    cobfaceArr[j].point2z = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v2].z;
                    cobfaceArr[j].point3x = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v3].x;
                    cobfaceArr[j].point3y = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v3].y;
                    cobfaceArr[j].point3z = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v3].z;

                    //查询面的六个大小边界值
                    float temp = 0;
                    // Each begin/end pair is the min/max of the three vertices on one axis, taken
                    // two at a time. For example, x values 3, -1, 5 give temp = -1, beginx = -1,
                    // endx = 5 and then xlen = 6.
                    temp = cobfaceArr[j].point1x < cobfaceArr[j].point2x ? cobfaceArr[j].point1x : cobfaceArr[j].point2x;
                    cobfaceArr[j].beginx = temp < cobfaceArr[j].point3x ? temp : cobfaceArr[j].point3x;
                    temp = cobfaceArr[j].point1y < cobfaceArr[j].point2y ? cobfaceArr[j].point1y : cobfaceArr[j].point2y;
                    cobfaceArr[j].beginy = temp < cobfaceArr[j].point3y ? temp : cobfaceArr[j].point3y;
                    temp = cobfaceArr[j].point1z < cobfaceArr[j].point2z ? cobfaceArr[j].point1z : cobfaceArr[j].point2z;
                    cobfaceArr[j].beginz = temp < cobfaceArr[j].point3z ? temp : cobfaceArr[j].point3z;
                    temp = cobfaceArr[j].point1x > cobfaceArr[j].point2x ? cobfaceArr[j].point1x : cobfaceArr[j].point2x;
                    cobfaceArr[j].endx = temp > cobfaceArr[j].point3x ? temp : cobfaceArr[j].point3x;
                    temp = cobfaceArr[j].point1y > cobfaceArr[j].point2y ? cobfaceArr[j].point1y : cobfaceArr[j].point2y;
                    cobfaceArr[j].endy = temp > cobfaceArr[j].point3y ? temp : cobfaceArr[j].point3y;
                    temp = cobfaceArr[j].point1z > cobfaceArr[j].point2z ? cobfaceArr[j].point1z : cobfaceArr[j].point2z;
                    cobfaceArr[j].endz = temp > cobfaceArr[j].point3z ? temp : cobfaceArr[j].point3z;
                    // Because end is never less than begin on an axis, the three lengths are zero
                    // or positive.
                    cobfaceArr[j].xlen = cobfaceArr[j].endx - cobfaceArr[j].beginx;
                    cobfaceArr[j].ylen = cobfaceArr[j].endy - cobfaceArr[j].beginy;
                    cobfaceArr[j].zlen = cobfaceArr[j].endz - cobfaceArr[j].beginz;

                    //cobface转换成cobfacetobox的转换
                    cobfacetobox[j].point1.x = cobfaceArr[j].point1x;
                    // These eight corners are assembled from point1 and point2 coordinates.
                    // FaceToBox overwrites all eight with the corners of the face's extent, which
                    // are the values intersectBox reads.
                    cobfacetobox[j].point1.y = cobfaceArr[j].point1y;
                    cobfacetobox[j].point1.z = cobfaceArr[j].point1z;
                    cobfacetobox[j].point2.x = cobfaceArr[j].point2x;
                    cobfacetobox[j].point2.y = cobfaceArr[j].point1y;
                    cobfacetobox[j].point2.z = cobfaceArr[j].point1z;
                    cobfacetobox[j].point3.x = cobfaceArr[j].point1x;
                    cobfacetobox[j].point3.y = cobfaceArr[j].point2y;
                    cobfacetobox[j].point3.z = cobfaceArr[j].point1z;
                    cobfacetobox[j].point4.x = cobfaceArr[j].point2x;
                    cobfacetobox[j].point4.y = cobfaceArr[j].point2y;
                    cobfacetobox[j].point4.z = cobfaceArr[j].point1z;
                    cobfacetobox[j].point5.x = cobfaceArr[j].point1x;
                    cobfacetobox[j].point5.y = cobfaceArr[j].point1y;
                    cobfacetobox[j].point5.z = cobfaceArr[j].point2z;
                    cobfacetobox[j].point6.x = cobfaceArr[j].point2x;
                    cobfacetobox[j].point6.y = cobfaceArr[j].point1y;
                    cobfacetobox[j].point6.z = cobfaceArr[j].point2z;
                    cobfacetobox[j].point7.x = cobfaceArr[j].point1x;
                    cobfacetobox[j].point7.y = cobfaceArr[j].point2y;
                    cobfacetobox[j].point7.z = cobfaceArr[j].point2z;
                    cobfacetobox[j].point8.x = cobfaceArr[j].point2x;
                    cobfacetobox[j].point8.y = cobfaceArr[j].point2y;
                    cobfacetobox[j].point8.z = cobfaceArr[j].point2z;

                    // Incrementing only after both structs are written keeps cobfaceArr[j] and
                    // cobfacetobox[j] describing the same face.
                    j++;    // 要写在后面
                }// 第二个for
            }// 第一个for
            return true;
        }// 函数

        /// <summary>
        /// 解析包围盒信息
        /// </summary>
        /// <returns></returns>
        public bool GetbaoweiheInfo()
        {
           
            // The box object is chosen by name. Both the text box value and each object name are
            // upper-cased before comparing, so letter case does not matter, and the first object
            // that matches wins.
            baoweiheName = TBBaoweiName.Text.ToUpper();
            string objectName = "";
            // The extremes start at 0 rather than at the first vertex, so the resulting box always
            // contains the origin. For example, an object whose x values run from 2 to 8 gets
            // beginx 0 and endx 8.
            float xmin = 0.0f;
            float ymin = 0.0f;
            float zmin = 0.0f;

            float xmax = 0.0f;
            float ymax = 0.0f;
            float zmax = 0.0f;
            for (int i = 0; i < SceneObjectsCount; i++)
            {
                objectName = SceneObjectsArr[i].name.ToUpper();
                if (string.Compare(objectName, baoweiheName) == 0)
                {
                    // Number here is the 0-based scene object index, unlike face Numbers, which
                    // start at 1.
                    baoweihe.Number = i;
                    for (int j = 0; j < SceneObjectsArr[i].VerticesNum; j++)
                    {
                        xmin = xmin < SceneObjectsArr[i].VerticesArr[j].x ? xmin : SceneObjectsArr[i].VerticesArr[j].x;
                        ymin = ymin < SceneObjectsArr[i].VerticesArr[j].y ? ymin : SceneObjectsArr[i].VerticesArr[j].y;
                        zmin = zmin < SceneObjectsArr[i].VerticesArr[j].z ? zmin : SceneObjectsArr[i].VerticesArr[j].z;
                        xmax = xmax > SceneObjectsArr[i].VerticesArr[j].x ? xmax : SceneObjectsArr[i].VerticesArr[j].x;
                        ymax = ymax > SceneObjectsArr[i].VerticesArr[j].y ? ymax : SceneObjectsArr[i].VerticesArr[j].y;
                        zmax = zmax > SceneObjectsArr[i].VerticesArr[j].z ? zmax : SceneObjectsArr[i].VerticesArr[j].z;
                    }
                    baoweihe.beginx = xmin;
                    baoweihe.beginy = ymin;
                    baoweihe.beginz = zmin;
                    baoweihe.endx = xmax;
                    baoweihe.endy = ymax;
                    baoweihe.endz = zmax;
                    baoweihe.xlen = xmax - xmin;
                    baoweihe.ylen = ymax - ymin;
                    baoweihe.zlen = zmax - zmin;

                    // Each axis gets the truncated length over CutSize plus one cells, so with a
                    // positive CutSize the cells reach past end. For example, xlen 10 with CutSize
                    // 3 gives 3 + 1 = 4 cells spanning 12, and xlen 9 also gives 4.
                    baoweihe.xnum = (int)(baoweihe.xlen / CutSize) + 1;
                    baoweihe.ynum = (int)(baoweihe.ylen / CutSize) + 1;
                    baoweihe.znum = (int)(baoweihe.zlen / CutSize) + 1;
                    // More than 200 cells on any axis rejects the box. baoweihe still keeps the
                    // extents and counts just computed, even though false is returned.
                    if (baoweihe.xnum > 200 || baoweihe.znum > 200 || baoweihe.ynum > 200)
                    {
                        return false;
                    }
                    return true;
                }  // if循环

            }  // for循环
            // No object name matched, so nothing in baoweihe was changed by this call.
            return false;

        }// 函数


        /// <summary>
        /// 书写cob文件的文本形式
        /// </summary>
        /// <param name="outpath"></param>
        /// <returns></returns>
        public bool writeCOBTxt(string outpath)
        {
            // StreamWriter creates the file at outpath or overwrites an existing one. A bad path
            // or locked file throws here instead of returning false.
            TextWriter cobWriterTxt = new StreamWriter(outpath);
            if (cobWriterTxt == null)
            {
                return false;
            }

            //烛火标志
            cobWriterTxt.Write("烛火说明：cob文件的文本表现形式,数据与cob文件对应\r\n"
                     + "初次编译时间:2021年4月12日17:01:32!\r\n");

            //解析的文本信息
            //1.文件头
            cobWriterTxt.WriteLine("COB详细信息");
            // The numbered sections mirror, field for field and in the same order, what
            // writeCOBByte encodes; here the values are printed as text instead.
            cobWriterTxt.Write("1.文件头: " + "COL V1.0 <byte*10>");
            cobWriterTxt.WriteLine();
            // The counts are decimal; cell counts and face indices below are hex.
            cobWriterTxt.Write("2.包围盒XYZ分割数目和乘积<int*4>:" + baoweihe.xnum + " " + baoweihe.ynum + " " + baoweihe.znum + " " + (baoweihe.xnum * baoweihe.ynum * baoweihe.znum));
            cobWriterTxt.WriteLine();
            // CutSize appears three times because the grid uses one step on all three axes; the
            // binary file stores it three times in the same way.
            cobWriterTxt.Write("3.切割步距 " + CutSize + " <float*3>:");
            cobWriterTxt.WriteLine(CutSize + " " + CutSize + " " + CutSize);
            cobWriterTxt.Write("4.包围盒起点坐标(XYZ): ");
            cobWriterTxt.WriteLine(baoweihe.beginx + " " + baoweihe.beginy + " " + baoweihe.beginz);
            cobWriterTxt.Write("5.包围盒终点坐标(XYZ): ");
            cobWriterTxt.WriteLine(baoweihe.endx + " " + baoweihe.endy + " " + baoweihe.endz);
            cobWriterTxt.WriteLine("6.主体列表:〖总面数〗 (实体编号......):");
            // Cells go out with z outermost and x innermost, the same order writeCOBByte uses. So
            // the nth cell line here describes the same cell as the nth cell record in the binary
            // file.
            int all = 0;
            //boxcob主体数据写入
            for (int z = 0; z < baoweihe.znum; z++)
            {
                for (int y = 0; y < baoweihe.ynum; y++)
                {
                    for (int x = 0; x < baoweihe.xnum; x++)
                    {
                        // Each line names the cell as z.y.x, then gives the face count in hex
                        // inside 〖〗 and the 0-based face indices in hex inside 〔〕. For example,
                        // cell 0.0.0 holding faces numbered 1 and 12 prints 0.0.0->〖2〗 〔 0 B 〕.
                        cobWriterTxt.Write(z + "." + y + "." + x + "->" + "〖" + boxcob[z, y, x].NumberArr.Count.ToString("X") + "〗 〔 ");
                        for (int i = 0; i < boxcob[z, y, x].NumberArr.Count; i++)
                        {
                            // Subtracting 1 turns the stored 1-based Number back into the face's
                            // slot in cobfaceArr.
                            cobWriterTxt.Write((boxcob[z, y, x].NumberArr[i] - 1).ToString("X") + " ");
                        }
                        cobWriterTxt.WriteLine("〕");
                        all++;
                    }
                }
            }
            cobWriterTxt.Flush();
            cobWriterTxt.Close();

            return true;

        }// 函数


        /// <summary>
        ///  按照烛火标准生成cob文件
        /// </summary>
        /// <param name="outpath"></param>
        /// <returns></returns>
        public bool writeCOBByte(string outpath)
        {
            // Bytes go to the StreamWriter's underlying file stream through BinaryWriter. The
            // StreamWriter itself is never written to, and closing the BinaryWriter closes that
            // stream.
            StreamWriter cobStreamWriterByte = new StreamWriter(outpath);
            BinaryWriter cobwriterByte = new BinaryWriter(cobStreamWriterByte.BaseStream);
            if (cobwriterByte == null)
            {
                return false;
            }

            // 按照烛火标准生成cob文件
            string FileheadString = "COL V1.0";
            // The header takes 10 bytes: the 8 ASCII bytes of the tag plus two zero bytes.
            // BinaryWriter writes each '\0' char as one byte under its default UTF-8 encoding,
            // which matches the <byte*10> label in the text dump.
            cobwriterByte.Write(Encoding.ASCII.GetBytes(FileheadString));
            cobwriterByte.Write('\0');
            cobwriterByte.Write('\0');

            // BitConverter encodes these values in the machine's byte order. The fourth value, the
            // product of the three counts, equals the number of cell records written at the end.
            cobwriterByte.Write(BitConverter.GetBytes(baoweihe.xnum));
            cobwriterByte.Write(BitConverter.GetBytes(baoweihe.ynum));
            cobwriterByte.Write(BitConverter.GetBytes(baoweihe.znum));
            cobwriterByte.Write(BitConverter.GetBytes(baoweihe.xnum * baoweihe.ynum * baoweihe.znum));

            // Then come CutSize once per axis, the box's begin corner and its end corner, each in
            // x, y, z order.
            cobwriterByte.Write(BitConverter.GetBytes(CutSize));
            cobwriterByte.Write(BitConverter.GetBytes(CutSize));
            cobwriterByte.Write(BitConverter.GetBytes(CutSize));

            cobwriterByte.Write(BitConverter.GetBytes(baoweihe.beginx));
            cobwriterByte.Write(BitConverter.GetBytes(baoweihe.beginy));
            cobwriterByte.Write(BitConverter.GetBytes(baoweihe.beginz));

            cobwriterByte.Write(BitConverter.GetBytes(baoweihe.endx));
            cobwriterByte.Write(BitConverter.GetBytes(baoweihe.endy));
            cobwriterByte.Write(BitConverter.GetBytes(baoweihe.endz));
            //boxcob主体数据写入
            for (int z = 0; z < baoweihe.znum; z++)
            {
                for (int y = 0; y < baoweihe.ynum; y++)
                {
                    for (int x = 0; x < baoweihe.xnum; x++)
                    {
                        // Each cell record is its face count followed by that many face indices,
                        // each Number minus 1. Cells follow in z, y, x order with x fastest.
                        // Records vary in length, so a reader must read the counts in sequence to
                        // reach any later cell.
                        cobwriterByte.Write(BitConverter.GetBytes(boxcob[z, y, x].NumberArr.Count));
                        for (int i = 0; i < boxcob[z, y, x].NumberArr.Count; i++)
                        {
                            cobwriterByte.Write(BitConverter.GetBytes(boxcob[z, y, x].NumberArr[i] - 1));
                        }
                    }
                }
            }
            cobwriterByte.Flush();
            cobwriterByte.Close();
            return true;
        }// 函数


        /// <summary>
        /// 初始化用到的boxcob数据
        /// </summary>
        /// <returns></returns>
        public bool initboxcob()
        {
            // The array is indexed [z, y, x], the same order as every boxcob access in
            // intersectBox. The loops below fill indices 0 through num on each axis, and the layer
            // at num+1 keeps NumberArr unset. The writers read indices 0 through num-1, and
            // intersectBox's indices stay in that range too.
            boxcob = new BoxCob[baoweihe.znum + 2, baoweihe.ynum + 2, baoweihe.xnum + 2];
            if (boxcob == null)
            {
                return false;
            }
            for (int p = 0; p < baoweihe.znum + 1; p++)
            {
                for (int i = 0; i < baoweihe.ynum + 1; i++)
                {
                    for (int j = 0; j < baoweihe.xnum + 1; j++)
                    {
                        // A fresh list per cell clears the results of any earlier intersectBox
                        // run. intersectBox only appends, so running it twice without this call
                        // lists each face twice in a cell.
                        boxcob[p, i, j].NumberArr = new List<int>();
                        boxcob[p, i, j].AllNumber = 0;

                        // A cell's origin is the box begin plus CutSize times the cell index. For
                        // example, beginx -1, CutSize 2 and j = 3 give a cell from 5 to 7 on x.
                        boxcob[p, i, j].beginx = baoweihe.beginx + CutSize * j;
                        boxcob[p, i, j].beginy = baoweihe.beginy + CutSize * i;
                        boxcob[p, i, j].beginz = baoweihe.beginz + CutSize * p;

                        boxcob[p, i, j].endx = boxcob[p, i, j].beginx + CutSize;
                        boxcob[p, i, j].endy = boxcob[p, i, j].beginy + CutSize;
                        boxcob[p, i, j].endz = boxcob[p, i, j].beginz + CutSize;

                        boxcob[p, i, j].xlen = CutSize;
                        boxcob[p, i, j].ylen = CutSize;
                        boxcob[p, i, j].zlen = CutSize;
                    }   //  j
                }    // i 
            }        // p
            return true;
        }


        /// <summary>
        /// 求出面面之间的xyz坐标临界点值数据
        /// </summary>
        /// <returns></returns>
        public bool FaceToBox()
        {
            // Walks the faces in the same j order as GetcobFaceData and writes into the arrays
            // that method allocated, so it cannot run before them. isreal is not assigned here, so
            // the solid flags set there are kept.
            int j = 0;

            for (int i = 0; i < SceneObjectsCount; i++)
            {
                for (int k = 0; k < SceneObjectsArr[i].FacesNum; k++)
                {

                    //赋值cobfaceArr的初始数据
                    cobfaceArr[j].Number = j + 1;
                    cobfaceArr[j].point1x = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v1].x;
                    cobfaceArr[j].point1y = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v1].y;
                    cobfaceArr[j].point1z = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v1].z;
                    cobfaceArr[j].point2x = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v2].x;
                    cobfaceArr[j].point2y = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v2].y;
                    cobfaceArr[j].point2z = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v2].z;
                    cobfaceArr[j].point3x = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v3].x;
                    cobfaceArr[j].point3y = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v3].y;
                    cobfaceArr[j].point3z = SceneObjectsArr[i].VerticesArr[SceneObjectsArr[i].FacesArr[k].v3].z;

                    //查询面的六大边界值
                    float temp = 0.0f;
                    temp = cobfaceArr[j].point1x < cobfaceArr[j].point2x ? cobfaceArr[j].point1x : cobfaceArr[j].point2x;
                    cobfaceArr[j].beginx = temp < cobfaceArr[j].point3x ? temp : cobfaceArr[j].point3x;
                    temp = cobfaceArr[j].point1y < cobfaceArr[j].point2y ? cobfaceArr[j].point1y : cobfaceArr[j].point2y;
                    cobfaceArr[j].beginy = temp < cobfaceArr[j].point3y ? temp : cobfaceArr[j].point3y;
                    temp = cobfaceArr[j].point1z < cobfaceArr[j].point2z ? cobfaceArr[j].point1z : cobfaceArr[j].point2z;
                    cobfaceArr[j].beginz = temp < cobfaceArr[j].point3z ? temp : cobfaceArr[j].point3z;
                    temp = cobfaceArr[j].point1x > cobfaceArr[j].point2x ? cobfaceArr[j].point1x : cobfaceArr[j].point2x;
                    cobfaceArr[j].endx = temp > cobfaceArr[j].point3x ? temp : cobfaceArr[j].point3x;
                    temp = cobfaceArr[j].point1y > cobfaceArr[j].point2y ? cobfaceArr[j].point1y : cobfaceArr[j].point2y;
                    cobfaceArr[j].endy = temp > cobfaceArr[j].point3y ? temp : cobfaceArr[j].point3y;
                    temp = cobfaceArr[j].point1z > cobfaceArr[j].point2z ? cobfaceArr[j].point1z : cobfaceArr[j].point2z;
                    cobfaceArr[j].endz = temp > cobfaceArr[j].point3z ? temp : cobfaceArr[j].point3z;
                    cobfaceArr[j].xlen = cobfaceArr[j].endx - cobfaceArr[j].beginx;
                    cobfaceArr[j].ylen = cobfaceArr[j].endy - cobfaceArr[j].beginy;
                    cobfaceArr[j].zlen = cobfaceArr[j].endz - cobfaceArr[j].beginz;

                    //cobface转换成cobfacetobox的转换
                    cobfacetobox[j].point1.x = cobfaceArr[j].beginx;
                    // The eight corners form the box around the face's extent. point1 is (beginx,
                    // beginy, beginz), point8 is (endx, endy, endz), and the rest take begin or
                    // end per axis with x changing fastest, then y, then z. intersectBox uses only
                    // point1 and point8.
                    cobfacetobox[j].point1.y = cobfaceArr[j].beginy;
                    cobfacetobox[j].point1.z = cobfaceArr[j].beginz;
                    cobfacetobox[j].point2.x = cobfaceArr[j].endx;
                    cobfacetobox[j].point2.y = cobfaceArr[j].beginy;
                    cobfacetobox[j].point2.z = cobfaceArr[j].beginz;
                    cobfacetobox[j].point3.x = cobfaceArr[j].beginx;
                    cobfacetobox[j].point3.y = cobfaceArr[j].endy;
                    cobfacetobox[j].point3.z = cobfaceArr[j].beginz;
                    cobfacetobox[j].point4.x = cobfaceArr[j].endx;
                    cobfacetobox[j].point4.y = cobfaceArr[j].endy;
                    cobfacetobox[j].point4.z = cobfaceArr[j].beginz;
                    cobfacetobox[j].point5.x = cobfaceArr[j].beginx;
                    cobfacetobox[j].point5.y = cobfaceArr[j].beginy;
                    cobfacetobox[j].point5.z = cobfaceArr[j].endz;
                    cobfacetobox[j].point6.x = cobfaceArr[j].endx;
                    cobfacetobox[j].point6.y = cobfaceArr[j].beginy;
                    cobfacetobox[j].point6.z = cobfaceArr[j].endz;
                    cobfacetobox[j].point7.x = cobfaceArr[j].beginx;
                    cobfacetobox[j].point7.y = cobfaceArr[j].endy;
                    cobfacetobox[j].point7.z = cobfaceArr[j].endz;
                    cobfacetobox[j].point8.x = cobfaceArr[j].endx;
                    cobfacetobox[j].point8.y = cobfaceArr[j].endy;
                    cobfacetobox[j].point8.z = cobfaceArr[j].endz;

                    j++;    // 要写在后面
                }// k 第二个for
            }// i 第一个for


            return true;

        }// 函数

        /// <summary>
        /// 将boxface的跨界点交到具体面
        /// </summary>
        /// <returns></returns>
        public bool intersectBox()
        {
            // No cell is filled unless at least one CLB item among the scene objects is checked.
            // This test reads CLB only and does not consult CBInvert.
            bool anyChecked = false; // 没有面被选择执行该cob改写
            for (int scene = 0; scene < SceneObjectsCount; scene++)
            {
                if (CLB.GetItemChecked(scene)) // 按照物件多选项判定
                {
                    anyChecked = true;
                    break;
                }// 选后可执行
            }
            if (!anyChecked)
            {
                return false;
            }
            int k, j, i, via, viaj, viak;
            // Face slots 0 through FacesCount-1 are scanned. A face whose isreal is true has its
            // Number added to each cell in the inclusive index range its corners cover.
            for (int all = 0; all < FacesCount; all++)
            {
                // A face is placed here only when its max corner lies strictly past the box begin
                // on every axis. The single case where it equals the begin corner exactly is
                // handled at the end.
                if (cobfacetobox[all].point8.x > baoweihe.beginx && cobfacetobox[all].point8.y > baoweihe.beginy && cobfacetobox[all].point8.z > baoweihe.beginz)
                {
                    //求出box结构index数组内容
                    i = cobfacetobox[all].point1.x < baoweihe.beginx ? 0 : (int)((cobfacetobox[all].point1.x - baoweihe.beginx) / CutSize);
                    // i, j, k are the cells holding the min corner, clamped to 0 when the corner
                    // lies before the box. For example, with beginx 0 and CutSize 2, point1.x 4.5
                    // gives i = 2 and point1.x -3 gives i = 0.
                    j = cobfacetobox[all].point1.y < baoweihe.beginy ? 0 : (int)((cobfacetobox[all].point1.y - baoweihe.beginy) / CutSize);
                    k = cobfacetobox[all].point1.z < baoweihe.beginz ? 0 : (int)((cobfacetobox[all].point1.z - baoweihe.beginz) / CutSize);
                    // via, viaj and viak are the cells holding the max corner, clamped to the last
                    // cell when it lies past the box end. Since xnum is (int)(xlen/CutSize)+1,
                    // that clamp equals xnum-1, and together with the test below every index stays
                    // within 0 through num-1.
                    via = baoweihe.endx < cobfacetobox[all].point8.x ? (int)((baoweihe.endx - baoweihe.beginx) / CutSize) : (int)((cobfacetobox[all].point8.x - baoweihe.beginx) / CutSize);
                    viaj = baoweihe.endy < cobfacetobox[all].point8.y ? (int)((baoweihe.endy - baoweihe.beginy) / CutSize) : (int)((cobfacetobox[all].point8.y - baoweihe.beginy) / CutSize);
                    viak = baoweihe.endz < cobfacetobox[all].point8.z ? (int)((baoweihe.endz - baoweihe.beginz) / CutSize) : (int)((cobfacetobox[all].point8.z - baoweihe.beginz) / CutSize);

                    // A min corner beyond the box end on any axis means the face misses the box,
                    // so nothing is added for it.
                    if (cobfacetobox[all].point1.x > baoweihe.endx || cobfacetobox[all].point1.y > baoweihe.endy || cobfacetobox[all].point1.z > baoweihe.endz)
                    {
                        continue;
                    }
                    // A zero remainder means that coordinate lies exactly on a grid plane. For
                    // example, beginx 0, CutSize 2 and point1.x 4 sit on the wall shared by cells
                    // 1 and 2, with i = 2. The branches below then also add the face to the layer
                    // just before i, j or k, so a face on a wall is listed on both sides. Only
                    // point1 decides those extra layers; if only point8 is on a plane, the last
                    // branch adds none.
                    if ((cobfacetobox[all].point1.x - baoweihe.beginx) % CutSize == 0 || (cobfacetobox[all].point1.y - baoweihe.beginy) % CutSize == 0 || (cobfacetobox[all].point1.z - baoweihe.beginz) % CutSize == 0 || (cobfacetobox[all].point8.x - baoweihe.beginx) % CutSize == 0 || (cobfacetobox[all].point8.y - baoweihe.beginy) % CutSize == 0 || (cobfacetobox[all].point8.z - baoweihe.beginz) % CutSize == 0)
                    {
                        // Only point1's x is on a plane: the face fills its cell range plus the x
                        // layer at i - 1.
                        if ((cobfacetobox[all].point1.x - baoweihe.beginx) % CutSize == 0 && (cobfacetobox[all].point1.y - baoweihe.beginy) % CutSize != 0 && (cobfacetobox[all].point1.z - baoweihe.beginz) % CutSize != 0)            // x，yz实轴中间
                        {
                            for (int f = k; f <= viak; f++)
                            {
                                for (int e = j; e <= viaj; e++)
                                {
                                    for (int d = i; d <= via; d++)
                                    {
                                        if (cobfaceArr[all].isreal)
                                        {
                                            boxcob[f, e, d].NumberArr.Add(cobfaceArr[all].Number);
                                        }
                                    }
                                }
                            }
                            // The extra layer is skipped at i = 0, where the wall is the box's own
                            // begin plane.
                            if (i - 1 >= 0)
                            {
                                for (int f = k; f <= viak; f++)
                                {
                                    for (int e = j; e <= viaj; e++)
                                    {
                                        if (cobfaceArr[all].isreal)
                                        {
                                            boxcob[f, e, i - 1].NumberArr.Add(cobfaceArr[all].Number);
                                        }
                                    }
                                }
                            }

                        }
                        else if ((cobfacetobox[all].point1.x - baoweihe.beginx) % CutSize != 0 && (cobfacetobox[all].point1.y - baoweihe.beginy) % CutSize == 0 && (cobfacetobox[all].point1.z - baoweihe.beginz) % CutSize != 0)  // y，xz实轴中间
                        {
                            // This is the x case applied to y. The loop names d and e are swapped,
                            // but the index [f, d, e] is still [z, y, x].
                            for (int f = k; f <= viak; f++)
                            {
                                for (int d = j; d <= viaj; d++)
                                {
                                    for (int e = i; e <= via; e++)
                                    {
                                        if (cobfaceArr[all].isreal)
                                        {
                                            boxcob[f, d, e].NumberArr.Add(cobfaceArr[all].Number);
                                        }
                                    }
                                }
                            }
                            if (j - 1 >= 0)
                            {
                                for (int f = k; f <= viak; f++)
                                {
                                    for (int e = i; e <= via; e++)
                                    {
                                        if (cobfaceArr[all].isreal)
                                        {
                                            boxcob[f, j - 1, e].NumberArr.Add(cobfaceArr[all].Number);
                                        }
                                    }
                                }
                            }
                        }
                        else if ((cobfacetobox[all].point1.x - baoweihe.beginx) % CutSize != 0 && (cobfacetobox[all].point1.y - baoweihe.beginy) % CutSize != 0 && (cobfacetobox[all].point1.z - baoweihe.beginz) % CutSize == 0)  // z，xy实轴中间
                        {
                            // In the z case, d runs over z and f over x. The extra layer at k - 1
                            // is one z slice, so it loops only over y and x.
                            for (int d = k; d <= viak; d++)
                            {
                                for (int e = j; e <= viaj; e++)
                                {
                                    for (int f = i; f <= via; f++)
                                    {
                                        if (cobfaceArr[all].isreal)
                                        {
                                            boxcob[d, e, f].NumberArr.Add(cobfaceArr[all].Number);
                                        }
                                    }
                                }
                            }
                            if (k - 1 >= 0)
                            {
                                for (int e = j; e <= viaj; e++)
                                {
                                    for (int f = i; f <= via; f++)
                                    {
                                        if (cobfaceArr[all].isreal)
                                        {
                                            boxcob[k - 1, e, f].NumberArr.Add(cobfaceArr[all].Number);
                                        }
                                    }
                                }
                            }
                        }

                        else if ((cobfacetobox[all].point1.x - baoweihe.beginx) % CutSize == 0 && (cobfacetobox[all].point1.y - baoweihe.beginy) % CutSize == 0 && (cobfacetobox[all].point1.z - baoweihe.beginz) % CutSize != 0)      // x，y轴执行
                        {
                            // Here point1's x and y are on planes and z is not. The layer at i -
                            // 1, the layer at j - 1 and the column at (j - 1, i - 1) are added
                            // separately, so no cell receives the face twice. Together they cover
                            // the range starting from i - 1 and j - 1.
                            for (int f = k; f <= viak; f++)
                            {
                                for (int e = j; e <= viaj; e++)
                                {
                                    for (int d = i; d <= via; d++)
                                    {
                                        if (cobfaceArr[all].isreal)
                                        {
                                            boxcob[f, e, d].NumberArr.Add(cobfaceArr[all].Number);
                                        }
                                    }
                                }
                            }
                            if (i - 1 >= 0)
                            {
                                for (int f = k; f <= viak; f++)
                                {
                                    for (int e = j; e <= viaj; e++)
                                    {
                                        if (cobfaceArr[all].isreal)
                                        {
                                            boxcob[f, e, i - 1].NumberArr.Add(cobfaceArr[all].Number);
                                        }
                                    }
                                }
                            }
                            if (j - 1 >= 0)
                            {
                                for (int f = k; f <= viak; f++)
                                {
                                    for (int d = i; d <= via; d++)
                                    {
                                        if (cobfaceArr[all].isreal)
                                        {
                                            boxcob[f, j - 1, d].NumberArr.Add(cobfaceArr[all].Number);
                                        }
                                    }
                                }
                            }
                            if (j - 1 >= 0 && i - 1 >= 0)
                            {
                                for (int f = k; f <= viak; f++)
                                {
                                    if (cobfaceArr[all].isreal)
                                    {
                                        boxcob[f, j - 1, i - 1].NumberArr.Add(cobfaceArr[all].Number);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // 其余情况(首点在 x、z 或 y、z 或三个轴面上, 或只有末点在轴面上):
                            // 首点落在哪个轴面上, 那个轴就向前多取一格, 与上面各种情况相同。
                            int i0 = (cobfacetobox[all].point1.x - baoweihe.beginx) % CutSize == 0 && i > 0 ? i - 1 : i;
                            int j0 = (cobfacetobox[all].point1.y - baoweihe.beginy) % CutSize == 0 && j > 0 ? j - 1 : j;
                            int k0 = (cobfacetobox[all].point1.z - baoweihe.beginz) % CutSize == 0 && k > 0 ? k - 1 : k;
                            for (int f = k0; f <= viak; f++)
                            {
                                for (int e = j0; e <= viaj; e++)
                                {
                                    for (int d = i0; d <= via; d++)
                                    {
                                        if (cobfaceArr[all].isreal)
                                        {
                                            boxcob[f, e, d].NumberArr.Add(cobfaceArr[all].Number);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // No corner coordinate is on a plane, so every cell from (k, j, i) to
                        // (viak, viaj, via) gets the face. For example, begin 0, CutSize 2 and x
                        // from 1 to 5 give i = 0 and via = 2, so cells 0, 1 and 2 on x.
                        for (int i1 = k; i1 <= viak; i1++)
                        {
                            for (int i2 = j; i2 <= viaj; i2++)
                            {
                                for (int i3 = i; i3 <= via; i3++)
                                {
                                    if (cobfaceArr[all].isreal)
                                    {
                                        boxcob[i1, i2, i3].NumberArr.Add(cobfaceArr[all].Number);
                                    }
                                }
                            }
                        }
                    }

                }// 需要首点在包围盒后
                else if (cobfacetobox[all].point8.x == baoweihe.beginx && cobfacetobox[all].point8.y == baoweihe.beginy && cobfacetobox[all].point8.z == baoweihe.beginz)//三个轴按首点在包围盒上执行内容
                {
                    // A max corner equal to the box begin on all three axes touches the grid only
                    // at its first corner, so the face goes into cell [0, 0, 0] alone. A max
                    // corner equal on some axes and greater on the others is not placed at all.
                    if (cobfaceArr[all].isreal)
                    {
                        boxcob[0, 0, 0].NumberArr.Add(cobfaceArr[all].Number);
                    }
                }
            }
            // Reached whenever some object is checked, even if no face landed in any cell.
            return true;
        }// 函数-- intersectBox()，intersect 是两者交在首个交点执行

    }// 类
}// namespace
