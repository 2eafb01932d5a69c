/*
 * One node of the knockout ladder. Awake draws its bracket lines: a line toward its two children
 * and, when it has a parent, two lines that meet the sibling's line halfway between the rows.
 * AddNation marks the node active with a nation. PaintNode then shows that nation's flag and
 * colours the lines by whether the nation advanced to the parent.
 */
using UnityEngine;

public class ChampNode : MonoBehaviour
{
    public ChampNode parentNode;
    public ChampNode[] childrenNode;

    protected LineRenderer lrOut1;
    protected LineRenderer lrOut2;
    protected LineRenderer lrIn;

    protected ChampNode siblingNode;

    MeshRenderer sphere;

    public Nationality nation;
    public bool isActive;

    void Awake()
    {
        sphere = GetComponentInChildren<MeshRenderer>();
        // A node with children must have at least two, because both childrenNode[0] and
        // childrenNode[1] are read.
        if (childrenNode.Length > 0)
        {
            
            // Centres the node's x between its first two children, so the bracket sits above them.
            transform.position = new Vector3((childrenNode[0].transform.position.x + childrenNode[1].transform.position.x) / 2, transform.position.y, transform.position.z);
            
            GameObject golrIn = new GameObject("Line In");

            golrIn.transform.parent = transform;
            
            
            lrIn = golrIn.AddComponent(typeof(LineRenderer)) as LineRenderer;
            lrIn.useWorldSpace = false;

            lrIn.material = Resources.Load("Materials/SolidMats/Lit") as Material;
            lrIn.SetVertexCount(2);

            lrIn.SetPosition(0, transform.position);
            // The line runs from the node down to half the vertical gap toward child 0. For
            // example, a node at y 4 with a child at y 2 ends the line at y 3.
            lrIn.SetPosition(1, new Vector3(transform.position.x, transform.position.y - (transform.position.y - childrenNode[0].transform.position.y) / 2, transform.position.z));
            
            lrIn.SetWidth(0.1f, 0.1f);
        }

        if (parentNode)
        {
            // The sibling is whichever of the parent's two children is not this node.
            siblingNode = (parentNode.childrenNode[0] == this) ? parentNode.childrenNode[1] : parentNode.childrenNode[0];

            GameObject golrOut1 = new GameObject("Line Out1");
            golrOut1.transform.parent = transform;
            lrOut1 = golrOut1.AddComponent(typeof(LineRenderer)) as LineRenderer;

            lrOut1.material = Resources.Load("Materials/SolidMats/Lit") as Material;
            lrOut1.SetVertexCount(2);

            lrOut1.SetPosition(0, transform.position);
            // For example, a node at y 0 with its parent at y 2 draws this line up to y 1.
            lrOut1.SetPosition(1, new Vector3(transform.position.x, transform.position.y - (transform.position.y - parentNode.transform.position.y) / 2, transform.position.z));
            
            lrOut1.SetWidth(0.1f, 0.1f);
            lrOut1.useWorldSpace = false;

            GameObject golrOut2 = new GameObject("Line Out2");
            golrOut2.transform.parent = transform;
            lrOut2 = golrOut2.AddComponent(typeof(LineRenderer)) as LineRenderer;

            lrOut2.material = Resources.Load("Materials/SolidMats/Lit") as Material;
            lrOut2.SetVertexCount(2);

            lrOut2.SetPosition(0, new Vector3(transform.position.x, transform.position.y - (transform.position.y - parentNode.transform.position.y) / 2, transform.position.z));
            // Horizontal line at that halfway height, reaching the midpoint between this node and
            // its sibling, where the sibling's matching line meets it.
            lrOut2.SetPosition(1, new Vector3((transform.position.x + siblingNode.transform.position.x) / 2, transform.position.y - (transform.position.y - parentNode.transform.position.y) / 2, transform.position.z));
            
            lrOut2.SetWidth(0.1f, 0.1f);
            lrOut2.useWorldSpace = false;
        }
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AddNation(Nationality n)
    {
        nation = n;
        isActive = true;
    }

    /// <summary>
    /// Inactive nodes are left untouched. An active node gets its nation's flag and a green
    /// incoming line. Its outgoing lines are coloured only once the parent is active: green when
    /// the parent holds the same nation, meaning this nation advanced, and red otherwise.
    /// </summary>
    public void PaintNode()
    {
        if (isActive)
        {
            sphere.material.mainTexture = Resources.Load("Textures/Flags/" + nation.flagTextureName, typeof(Texture2D)) as Texture2D;
            sphere.transform.rotation = Quaternion.Euler(-90, 0, nation.displayRotation);
            if (lrIn)
                lrIn.material.SetColor("_Emission", Color.green);
            if (parentNode && parentNode.isActive)
            {
                if (parentNode.nation == nation)
                {
                    if (lrOut1)
                        lrOut1.material.SetColor("_Emission", Color.green);
                    if (lrOut2)
                        lrOut2.material.SetColor("_Emission", Color.green);
                }
                else
                {
                    if (lrOut1)
                        lrOut1.material.SetColor("_Emission", Color.red);
                    if (lrOut2)
                        lrOut2.material.SetColor("_Emission", Color.red);
                }
            }
        }
        
    }
}
