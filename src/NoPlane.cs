using UnityEngine;

[AddComponentMenu("Prisavio/Mesh/NoPlane")]
public class NoPlane : MonoBehaviour{
    public enum TriangleDir {
        kLeftRight, kRightLeft
    };

    //--------------------------------------------------

    public bool mIsClockwise;
    public bool mIsBuildOnAwake;
    public int mColums;
    public int mRows;
    public float mSize; //determines how big the plane is!
    public TriangleDir mDir;
    private bool mIsBuilt;
    private MeshFilter mMeshFilter;
    private Mesh mMesh;

    public Vector2[] uvs {
        set { 
            if(mMesh == null) InitMesh();
            mMesh.uv = value;
        }
    }

    public Vector3[] verts {
        set {
            if(mMesh == null) InitMesh();
            mMesh.vertices = value;
        }
    }

    private void Awake() {
        if(mIsBuildOnAwake == true) {
            InitMesh();
        }
    }

    private void Start() {
        if(enabled == true && mIsBuilt == false) {
            InitMesh();
        }
    }

    private void InitMesh() {
        float meshX = mSize / 2.0f;
        float meshZ = meshX;
        float scaleX = mSize / Mathf.Max(1, mColums);
        float scaleZ = mSize / Mathf.Max(1, mRows);
        float scaleUVX = 1f / Mathf.Max(1, mColums);
        float scaleUVZ = 1f / Mathf.Max(1, mRows);

        if(mMeshFilter == null) {
            mMeshFilter = gameObject.GetComponent<MeshFilter>();
            if(mMeshFilter == null) mMeshFilter = gameObject.AddComponent<MeshFilter>();

            #if UNITY_EDITOR
            mMesh = mMeshFilter.sharedMesh;
            #else
            mMesh = mMeshFilter.mesh;
            #endif
        }

        #if UNITY_EDITOR
        if(mMesh == null) {
            mMesh = new Mesh();
            mMesh.hideFlags = HideFlags.DontSave;
            mMeshFilter.sharedMesh = mMesh;
        }
        #else
        if(mMesh == null) {
            mMesh = new Mesh();
            mMesh.hideFlags = HideFlags.DontSave;
            mMeshFilter.mesh = mMesh;
        }
        #endif

        #if UNITY_EDITOR
        mMesh.Clear();
        #else
        mMesh.Clear();
        #endif

        Vector3[] verts = new Vector3[(mColums + 1) * (mRows + 1)];
        Vector2[] uvs = new Vector2[(mColums + 1) * (mRows + 1)];
        Vector4[] tans = new Vector4[(mColums + 1) * (mRows + 1)];
        Vector3[] normals = new Vector3[(mColums + 1) * (mRows + 1)];
        Color32[] colors = new Color32[(mColums + 1) * (mRows + 1)];
        Color32 c = Color.white;
        
        int vertexCount = 0;
        for(int j = 0; j <= mRows; ++j) {
            for(int i = 0; i <= mColums; ++i) {
                verts[vertexCount] = new Vector3(scaleX * i - meshX, 0f, scaleZ * j - meshZ);
                uvs[vertexCount] = new Vector2(scaleUVX * i, scaleUVZ * j);
                colors[vertexCount] = c;
                tans[vertexCount] = new Vector4(1f, 0f, 0f, -1f);
                normals[vertexCount] = new Vector3(0.0f, 0.0f, -1.0f);

                // remap to -1 / 1 range
                verts[vertexCount].x = uvs[vertexCount].x * 2f - 1f;
                verts[vertexCount].y = uvs[vertexCount].y * 2f - 1f;
                verts[vertexCount].z = 0.0f;

                normals[vertexCount] = new Vector3(0f, 0f, -1f);
                tans[vertexCount] = new Vector4(1f, 0f, 0f, -1f);
                ++vertexCount;
            }
        }

        mMesh.vertices = verts;
        mMesh.normals = normals;
        mMesh.uv = uvs;
        mMesh.colors32 = colors;

        // create indices for the two triangles needed for a square and handle possible direction swap
        int[] indices = new int[mColums * mRows * 6];

        int index = 0;
        for(int j = 0; j < mRows; ++j) {
            for(int i = 0; i < mColums; ++i) {
                
                switch(mDir) {
                    case TriangleDir.kLeftRight:
                        indices[index++] = i + (j + 1) * (mColums + 1);
                        indices[index++] = i + 1 + (j + 1) * (mColums + 1);
                        indices[index++] = i + 1 + j * (mColums + 1);

                        indices[index++] = i + j * (mColums + 1);
                        indices[index++] = i + (j + 1) * (mColums + 1);
                        indices[index++] = i + 1 + j * (mColums + 1);
                        break;

                    case TriangleDir.kRightLeft:
                        indices[index++] = i + j * (mColums + 1);
                        indices[index++] = i + (j + 1) * (mColums + 1);
                        indices[index++] = i + 1 + j * (mColums + 1);

                        indices[index++] = i + 1 + j * (mColums + 1);
                        indices[index++] = i + (j + 1) * (mColums + 1);
                        indices[index++] = i + 1 + (j + 1) * (mColums + 1);
                        break;
                }
            }
        }

        mMesh.vertices = verts;
        mMesh.normals = normals;
        mMesh.uv = uvs;

        for(int i = 0; i < indices.Length; i += 3) {
            int temp = indices[i];
            indices[i] = indices[i + 1];
            indices[i + 1] = temp;
        }

        mMesh.SetTriangles(indices, 0);

        if(mIsClockwise == true) {
            Vector2[] insideUVs = new Vector2[(mColums + 1) * (mRows + 1)];

            for(int j = 0; j <= mRows; ++j) {
                for(int i = 0; i <= mColums; ++i) {
                    int u = 0; //inside column vertex
                    int d = 0; //inside row vertex
                    int ivi; //index of the current vertex inside index
                    int ici; //index of the counter clockwise vertex
                    float du = 0.0f; //duv x value variable
                    float dv = 0.0f; //duv y value variable

                    if(j == 0) { //bottom row
                        d = 1;
                    } else if (j == mRows) { //top row
                        d = j;
                    } else {
                        d = j + 1;
                    }

                    if(i == 0) { //first column
                        u = i + 1;
                    } else if(i == mColums) { //last column
                        u = i;
                    } else {
                        if(mIsClockwise == true) {
                            u = i + 1;
                        } else {
                            u = i - 1;
                        }
                    }

                    ivi = i + j * (mColums + 1);
                    ici = u + d * (mColums + 1);
                    du = uvs[ici].x - uvs[ivi].x;
                    dv = uvs[ici].y - uvs[ivi].y;

                    Vector2 v = new Vector2(-uvs[ivi].x + du * 2 + uvs[ivi].x,
                                            -uvs[ivi].y + dv * 2 + uvs[ivi].y);
                    insideUVs[ivi] = v;
                }
                mMesh.uv2 = insideUVs;
            }
        }

        // smooth normals
        Vector3[] normalsTemp = mMesh.normals;

        for(int i = 0; i < normalsTemp.Length; ++i) {
            normalsTemp[i] = new Vector3(0f, 0f, -1f);
        }
        mMesh.normals = normalsTemp;

        // smooth tangents
        Vector4 tangent = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
        Vector4[] tangents = new Vector4[(mColums + 1) * (mRows + 1)];

        for(int i = 0; i <= mRows; ++i) {
            for(int s = 0; s <= mColums; ++s) {
                tangents[s + i * (mColums + 1)] = tangent;
            }
        }

        mMesh.tangents = tangents;
        #if UNITY_EDITOR
        mMesh.RecalculateBounds();
        mMesh.RecalculateNormals();
        mMesh.RecalculateBounds();
        #else
        mMesh.RecalculateBounds();
        mMesh.RecalculateNormals();
        mMesh.RecalculateBounds();
        #endif

        mIsBuilt = true;
    }

    public void SetUVScaleOneToOne() {
        SetUVScale(mSize, mSize);
    }

    public void SetUVScale(float inUScale, float inVScale) {
        Vector2 uvScale = new Vector2(inUScale, inVScale);
        Vector2 uvOffset = new Vector2(0f, 0f);
        Vector2[] uvs = new Vector2[mMesh.vertices.Length];

        for(int i = 0; i < uvs.Length; ++i) {
            uvs[i] = new Vector2(0.5f, 0.5f) + new Vector2(uvOffset.x - mMesh.vertices[i].x / 2f, mMesh.vertices[i].y / 2f) * uvScale;
        }

        mMesh.uv = uvs;
    }
}
