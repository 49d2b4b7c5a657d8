/*
 * Runs a board game of 28 hidden coloured tiles, four of each of seven colours, on 29 slots: a
 * centre, an inner ring of seven and an outer ring of twenty-one. Start builds a double-sided
 * heptagon mesh and places markers and tiles from a seed or a per-slot colour code. Clicked turns
 * clicks into flips, swaps and moves: a rip marks the selected slot and shines mark legal targets.
 * Check flags same-coloured groups of three or more. RemovePieces then clears them, scores, spends
 * a move, and either rotates turns or ends the game through Over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChiManager : MonoBehaviour {
    /// <summary>
    /// Ring geometry before scaling by mult: r1 is the inner ring, r2 the first slot of each outer
    /// group of three, and r3 the other two; t1 to t4 are base angles in degrees for those rows.
    /// </summary>
    private float r1 = 0.69f;
    private float r2 = 1.024f;
    private float r3 = 1.125f;
    private float t1 = 90f;
    private float t2 = 270f;
    private float t3 = 252.109f;
    private float t4 = 287.891f;
    private float mult = 4f;
    /// <summary>
    /// One seventh of a turn, about 51.43 degrees, the angular step between sectors.
    /// </summary>
    private float theta = 360f/7;
    private float rad = Mathf.PI/180;
    private float deg = 180/Mathf.PI;
    private float pi = Mathf.PI;

    [SerializeField]
    private GameObject piece;
    [SerializeField]
    private GameObject shine;
    [SerializeField]
    private GameObject lightparent;
    [SerializeField]
    private GameObject rip;
    [SerializeField]
    private GameObject ripparent;
    [SerializeField]
    private GameObject btm;
    [SerializeField]
    private GameObject btmparent;
    [SerializeField]
    private Sprite[] tul;
    /// <summary>
    /// Tiles removed by the current action; Check resets it and RemovePieces scores from it.
    /// </summary>
    private int rcount;
    [SerializeField]
    private GameObject displayrmvd;
    [SerializeField]
    private TextMesh dsplmove;
    public bool gg;

    GameObject[] pieces = new GameObject[29];
    GameObject[] shines = new GameObject[29];
    GameObject[] rips = new GameObject[29];
    GameObject[] btms = new GameObject[29];
    /// <summary>
    /// Per-slot state: -2 empty, -1 face-down tile, 0 to 6 a revealed colour.
    /// </summary>
    int[] board = new int[29];
    /// <summary>
    /// Per-slot marks: 0 untouched, 2 visited by DFS, 1 scheduled for removal.
    /// </summary>
    int[] toberemoved = new int[29];
    /// <summary>
    /// Index of the current player.
    /// </summary>
    int tp;
    /// <summary>
    /// Removed tiles per colour, 0 to 4; also picks the row in the removed-tiles display.
    /// </summary>
    int[] removed = new int[7];
    [SerializeField]
    private GameObject player;
    GameObject[] ps;
    bool[] active;
    int[] scores;
    [SerializeField]
    private GameObject texteffect;
    [SerializeField]
    private GameObject tceffect;
    [SerializeField]
    private GameObject addmove;
    /// <summary>
    /// Summed by nonzero RemovePieces calls; Check resets it to zero.
    /// </summary>
    int removepieceswaitvalue;
    
    private float cooldown = 0.6f;
    public bool CanClick = true;

    /// <summary>
    /// Zero-based finishing place per player, set on elimination or in Over.
    /// </summary>
    int[] ranks;

    private int pcount = 2;
    /// <summary>
    /// Moves left this turn; each action spends one, and it resets to 4 when the turn passes.
    /// </summary>
    private int mleft = 4;
    /// <summary>
    /// Extra moves the current player may still buy this turn with AddMove.
    /// </summary>
    private int adleft = 2;
    /// <summary>
    /// Stays true until the turn flips a tile or removes any; if still true when moves run out, the
    /// player loses 3 points.
    /// </summary>
    bool foul = true;
    int activeplayers = 2;
    /// <summary>
    /// Tiles still on the board; reaching 0 ends the game.
    /// </summary>
    private int piecesleft = 28;

    /// <summary>
    /// Text shown at game over: the numeric seed, or the raw colour code.
    /// </summary>
    string seedslashcode;

    [SerializeField]
    private EndScreen uicam;

    private MessageMessenger msger;

    
    private void Start() {
        Mesh m = new Mesh();
        m.Clear();
        float midr = 0.4f*1.56f;
        // A regular heptagon of radius 0.624, first vertex straight down, shared by every tile's
        // renderer and collider.
        m.vertices = new Vector3[]{new Vector3(Mathf.Cos(pi*3/2), Mathf.Sin(pi*3/2), 0)*midr,
        new Vector3(Mathf.Cos(pi*3/2+pi*2/7), Mathf.Sin(pi*3/2+pi*2/7), 0)*midr,
        new Vector3(Mathf.Cos(pi*3/2+pi*2/7*2), Mathf.Sin(pi*3/2+pi*2/7*2), 0)*midr,
        new Vector3(Mathf.Cos(pi*3/2+pi*2/7*3), Mathf.Sin(pi*3/2+pi*2/7*3), 0)*midr,
        new Vector3(Mathf.Cos(pi*3/2+pi*2/7*4), Mathf.Sin(pi*3/2+pi*2/7*4), 0)*midr,
        new Vector3(Mathf.Cos(pi*3/2+pi*2/7*5), Mathf.Sin(pi*3/2+pi*2/7*5), 0)*midr,
        new Vector3(Mathf.Cos(pi*3/2+pi*2/7*6), Mathf.Sin(pi*3/2+pi*2/7*6), 0)*midr};
        // The last five triangles repeat the first five with reversed winding, so the tile is
        // drawn and hit from both sides.
        m.triangles = new int[]{0,4,3,
        0,6,4,0,3,1,6,5,4,1,3,2,0,3,4,0,4,6,0,1,3,6,4,5,1,2,3};
        piece.GetComponent<MeshFilter>().mesh = m;
        piece.GetComponent<MeshCollider>().sharedMesh = m;
        // Each slot gets a shine in front, a rip behind and a flipped base further back, all named
        // by slot index.
        for(int i = 0; i < 29; i++){
            shines[i] = Instantiate(shine, Pos(i)+Vector3.back*0.5f*0.9375f, Quaternion.identity, lightparent.transform);
            shines[i].SetActive(false);
            rips[i] = Instantiate(rip, Pos(i)+Vector3.forward*0.5f*0.9375f, Quaternion.identity, ripparent.transform);
            rips[i].SetActive(false);
            btms[i] = Instantiate(btm, Pos(i)+Vector3.forward, Quaternion.identity, btmparent.transform);
            btms[i].transform.eulerAngles = new Vector3(180, 0, 0);
            shines[i].name = btms[i].name = rips[i].name = i.ToString();
        }
        // The centre starts empty; slots 1 to 28 are filled below.
        board[0] = -2;

        //constructs puzzle
        GameObject mr = GameObject.Find("messenger");
        if(mr != null){
            msger = mr.GetComponent<MessageMessenger>();
        }
        if(msger != null){
            seedslashcode = msger.seed;
            pcount = msger.pcount;
        }

        // Since && binds tighter than ||, a random layout is used when there is no messenger or
        // its seed is empty.
        if(msger != null && seedslashcode == "" || msger == null){
            int z = GetComponent<DumbRand>().RandInt();
            seedslashcode = z.ToString();
            // A bag of 28 colours, four of each of 7, is drawn without replacement with Unity's
            // generator seeded by z, so one seed always gives the same layout.
            List<int> colors = new List<int>();
            for(int i = 0; i < 7; i++){
                for(int j = 0; j < 4; j++){
                    colors.Add(i);
                }
            }
            UnityEngine.Random.InitState(z);
            for(int i = 1; i < 29; i++){
                board[i] = -1;
                pieces[i] = Instantiate(piece, Pos(i), Quaternion.identity, gameObject.transform);
                pieces[i].name = i.ToString();
                int ran = UnityEngine.Random.Range(0, colors.Count);
                // The hidden colour is kept in the name of the tile's first child and read into
                // board when the tile is revealed or moved.
                pieces[i].transform.GetChild(0).name = colors[ran].ToString();
                colors.RemoveAt(ran);
            }
        }
        else{
            seedslashcode = msger.seed;
            // A numeric seed gets the same seeded shuffle; text that fails to parse is read as a
            // layout code instead.
            try {
                int seed = Int32.Parse(msger.seed);
                seedslashcode = seed.ToString();
                List<int> colors = new List<int>();
                for(int i = 0; i < 7; i++){
                    for(int j = 0; j < 4; j++){
                        colors.Add(i);
                    }
                }
                UnityEngine.Random.InitState(seed);
                for(int i = 1; i < 29; i++){
                    board[i] = -1;
                    pieces[i] = Instantiate(piece, Pos(i), Quaternion.identity, gameObject.transform);
                    pieces[i].name = i.ToString();
                    int ran = UnityEngine.Random.Range(0, colors.Count);
                    pieces[i].transform.GetChild(0).name = colors[ran].ToString();
                    colors.RemoveAt(ran);
                }
            }
            catch (Exception e) {
                for(int i = 1; i < 29; i++){
                    board[i] = -1;
                    pieces[i] = Instantiate(piece, Pos(i), Quaternion.identity, gameObject.transform);
                    pieces[i].name = i.ToString();
                    // Each character sets one slot's colour by subtracting 49 from its character
                    // code, so '1' becomes colour 0 and '7' colour 6.
                    pieces[i].transform.GetChild(0).name = (seedslashcode[i-1]-49).ToString();
                }
            }

        }
        // Per-player arrays are sized only after pcount is known, which defaults to 2 without a
        // messenger.
        ps = new GameObject[pcount];
        active = new bool[pcount];
        scores = new int[pcount];
        ranks = new int[pcount];
        activeplayers = pcount;

        for(int i = 0; i < pcount; i++){
            scores[i] = 0;
            active[i] = true;
            // Player labels stack downward one unit apart from (-8.94, 4.5).
            ps[i] = Instantiate(player, new Vector3(-8.94f, 4.5f-i, 0), Quaternion.identity);
            ps[i].GetComponent<TextMesh>().text = "P"+(i+1).ToString()+": "+scores[i].ToString();
        }


        // tp is still 0, so the first banner names player 1.
        TurnChange(true);


    }
    public void TestPrint(string s){
        print(s+gameObject.name);
    }

    /// <summary>
    /// Resets the per-action counters and marks which tiles the next RemovePieces call will clear.
    /// The display already shows mleft minus one because RemovePieces spends the move later.
    /// </summary>
    private void Check(int p1, int p2, int mode){// mode 0=click mode 1=change mode
        rcount = 0;
        removepieceswaitvalue = 0;
        dsplmove.text = "MOVES: " + (mleft-1).ToString();
        for(int i = 0; i < 29; i++){
            toberemoved[i] = 0;
        }
        if(mode == 1){
            // After a move or swap, a tile whose colour already has three removed is the last of
            // its colour and is cleared alone. Otherwise its connected same-colour group is
            // cleared if it holds three or more tiles.
            if(removed[board[p1]] == 3){
                toberemoved[p1] = 1;
            }
            else{
                int[] cs = DFS(p1, new int[]{p1});
                if(cs.Length >= 3){
                    for(int i = 0; i < cs.Length; i++){
                        toberemoved[cs[i]] = 1;
                    }
                }
            }
            // p2 is the swap partner's slot, or -1 for a plain move.
            if(p2 >= 0){
                if(removed[board[p2]] == 3){
                    toberemoved[p2] = 1;
                }
                else{
                    // Slots marked by the first search stay marked, so a partner in the same group
                    // is not gathered twice.
                    int[] cs = DFS(p2, new int[]{p2});
                    if(cs.Length >= 3){
                        for(int i = 0; i < cs.Length; i++){
                            toberemoved[cs[i]] = 1;
                        }
                    }
                }
            }
        }
        else if(mode == 0){
            // Flipping alone clears the foul. Only a colour with at most one removed can still
            // form a group of three, so other colours are not searched.
            foul = false;
            if(removed[board[p1]] <= 1){
                int[] cs = DFS(p1, new int[]{p1});
                if(cs.Length >= 3){
                    for(int i = 0; i < cs.Length; i++){
                        toberemoved[cs[i]] = 1;
                    }
                }
            }
        }

    }
    /// <summary>
    /// Depth-first search over Adjacent, collecting every connected slot of board[p]'s colour into
    /// a grown copy of tar. Visited slots are marked 2 in toberemoved, which Check clears first.
    /// Example: red at 5 with red neighbours 6 and 19 returns [5, 6, 19].
    /// </summary>
    private int[] DFS(int p, int[] tar){// 1 = found 2 = searched
        int col = board[p];
        int[] adps = Adjacent(p);
        int[] cstatus = tar;
        toberemoved[p] = 2;
        for(int i = 0; i < adps.Length; i++){
            if(board[adps[i]] == col && toberemoved[adps[i]] == 0 ){
                int[] newcstatus = new int[cstatus.Length+1];
                for(int j = 0; j < cstatus.Length; j++){
                    newcstatus[j] = cstatus[j];
                }
                newcstatus[newcstatus.Length-1] = adps[i];
                cstatus = DFS(adps[i], newcstatus);
            }
        }
        return cstatus;
    }
    /** Removes pieces.
     *@param r The amount to increase the invoker-exclusive wait value by. 0 is full break.
     */
    public void RemovePieces(int r){
        // A nonzero call adds r and proceeds only when the sum is exactly 3; a zero call removes
        // at once.
        if(r != 0){
            removepieceswaitvalue += r;
            if(removepieceswaitvalue != 3){
                return;
            }
        }
        
        int[] added = new int[7];
        for(int i = 0; i < 29; i++){
            if(toberemoved[i] == 1){
                // The removed-tiles display is a grid of seven columns, one per colour; rows fill
                // in removal order.
                displayrmvd.transform.GetChild(7*removed[board[i]]+board[i]).gameObject.SetActive(true);
                removed[board[i]] += 1;
                added[board[i]] += 1;
                rcount += 1;
                board[i] = -2;
                PieceAt(i).GetComponent<PieceThings>().Shatter();
            }
        }
        // Plays one sound object per colour removed and passes it how many of that colour went.
        for(int i = 0; i < 7; i++){
            if(added[i] != 0){
                Instantiate(transform.GetChild(0).gameObject, Vector3.zero, Quaternion.identity).GetComponent<TulSoundEffects>().Begin(i, added[i]);
            }
        }
        // Up to three tiles score one point each; from four on, the score is 2n-3, so 4 gives 5
        // and 5 gives 7.
        scores[tp] += (rcount < 4) ? rcount : 2*rcount-3;
        piecesleft -= rcount;
        if(rcount>0){
            foul = false;
            GameObject p = Instantiate(texteffect, ps[tp].transform.position+Vector3.right*3.819f, Quaternion.identity);
            p.name = "+"+((rcount < 4) ? rcount : 2*rcount-3).ToString();
            p.SetActive(true);
        }
        ps[tp].GetComponent<TextMesh>().text = "P"+(tp+1).ToString()+": "+scores[tp].ToString();
        mleft--;
        // An empty board ends the game before any turn logic, and clicks stay locked.
        if(piecesleft <= 0){
            Over();
            return;
        }
        else if(mleft <= 0){
            // A turn that neither flipped nor removed costs 3 points; the popup reads FOUL once no
            // extra moves remain.
            if(foul){
                scores[tp] -= 3;
                GameObject c = Instantiate(texteffect, ps[tp].transform.position+Vector3.right*3.819f, Quaternion.identity);
                c.name = (adleft > 0) ? "-3" : "FOUL";
                c.SetActive(true);
                ps[tp].GetComponent<TextMesh>().text = "P"+(tp+1).ToString()+": "+scores[tp].ToString();
            }
            // Elimination comes at -7 points or below, or from a foul with both extra moves spent.
            // ranks takes the count after the decrement, so with 3 players the first one out gets
            // place 2, the last.
            if(scores[tp] <= -7 || (foul && adleft <= 0)){
                ps[tp].GetComponent<TextMesh>().color = new Color32(128, 128, 128, 255);
                ps[tp].transform.GetChild(1).gameObject.SetActive(true);
                active[tp] = false;
                activeplayers--;
                ranks[tp] =activeplayers;
            }
            // With one or no active players left, the game ends and Over sets the survivors'
            // places.
            if(activeplayers <= 1){//game ends here
                Over();
                return;
            }
            else{
                mleft = 4;
                adleft = 2;
                dsplmove.text = "MOVES: " + mleft.ToString();
                addmove.transform.GetChild(0).GetComponent<TextMesh>().text = "(" + adleft.ToString() + ")";
                addmove.transform.GetChild(3).gameObject.SetActive(false);
                // Advances to the next active player and wraps to 0; another player is still
                // active here, so the loop ends.
                do{
                    tp++;
                    if(tp >= pcount){
                        tp = 0;
                    }
                }while(!active[tp]);
                foul = true;
                TurnChange();
            }
        }

        // Clicks stay locked from Clicked until here, so only one action runs at a time.
        CanClick = true;
        
    }
    /// <summary>
    /// Sets gg and ranks each active player by counting active rivals with a strictly higher score,
    /// so tied players share a place. Then plays the end sound and passes the results to the end
    /// screen.
    /// </summary>
    private void Over(){
        gg = true;
        for(int i = 0; i < pcount; i++){
            if(active[i]){
                int k = 0;
                for(int j = 0; j < pcount; j++){
                    if(i!=j && active[j] && scores[j] > scores[i]){
                        k += 1;
                    }
                }
                ranks[i] = k;
            }
        }
        GameObject.Find("bgm player").GetComponent<OfflineBgm>().ChangeSong();
        // Scales the source by the master and SFX settings read as percentages; 50 and 80 give 0.4
        // of its volume.
        GetComponent<AudioSource>().volume *= PlayerPrefs.GetInt("master", 100) * PlayerPrefs.GetInt("SFX", 100) / 10000f;
        GetComponent<AudioSource>().Play();


        uicam.GameOver(pcount, scores, active, ranks, seedslashcode);//gameover ui here
        for(int i = 0; i < pcount; i++){
            ps[i].transform.GetChild(0).GetComponent<TintEffect>().Invoke("Stop", 1.5f);
        }
    }
    /// <summary>
    /// Buys one extra move for one point, up to adleft times per turn; RemovePieces restores the
    /// allowance when the turn passes.
    /// </summary>
    public void AddMove(){
        if(adleft <= 0){
            return;
        }
        adleft--;
        addmove.transform.GetChild(0).GetComponent<TextMesh>().text = "(" + adleft.ToString() + ")";
        if(adleft <= 0){
            addmove.transform.GetChild(3).gameObject.SetActive(true);
        }
        mleft++;
        dsplmove.text = "MOVES: " + mleft.ToString();
        scores[tp] -= 1;
        ps[tp].GetComponent<TextMesh>().text = "P"+(tp+1).ToString()+": "+scores[tp].ToString();
        GameObject c = Instantiate(texteffect, ps[tp].transform.position+Vector3.right*3.819f, Quaternion.identity);
        c.name = "-1";
        c.SetActive(true);
    }
    /// <summary>
    /// Lights the turn marker on the current player's label; with b true it also spawns a banner
    /// that carries the turn text in its object name.
    /// </summary>
    private void TurnChange(bool b = true){
        for(int i = 0; i < pcount; i++){
            ps[i].transform.GetChild(0).gameObject.SetActive(i==tp);
        }
        if(b){
            GameObject t = Instantiate(tceffect, new Vector3(18.5f, 0, -3), Quaternion.identity);
            t.name = "<i>PLAYER "+(tp+1).ToString()+"'s TURN</i>";
            t.SetActive(true);
        }
    }
    private void EnableClicks(){
        CanClick = true;
    }

    /// <summary>
    /// Code 0 reveals a tile, 1 swaps two tiles, 2 moves the selected tile into slot g, and -1
    /// clears the selection. The selection lives only in which rips and shines are active.
    /// </summary>
    public void Clicked(GameObject g, int code = 0){//0 place holder, 1 change, 2 change piece
        if(!CanClick){
            return;
        }

        if(code == -1){// wall
            DeactivateShines();
            DeactivateRips();
        }
        if(code == 0){
            int k = Numb(g.transform.position);
            // The first click selects the tile; a second click on it, now shined, flips it.
            if(!Pending()){
                shines[k].SetActive(true);
                rips[k].SetActive(true);
            }
            else if(CanMove(k)){// piece click success
                DeactivateShines();
                DeactivateRips();
                // board takes the hidden colour before Flip and Check run.
                board[k] = Int32.Parse(g.transform.GetChild(0).name);
                g.GetComponent<PieceThings>().Flip();
                Check(k, -1, 0);
                CanClick = false;
            }
            else{//reactivate rips
                DeactivateShines();
                DeactivateRips();
                shines[k].SetActive(true);
                rips[k].SetActive(true);
            }
        }
        if(code == 1){
            int k = Numb(g.transform.position);
            if(!Pending()){
                // Shines neighbours whose object from PieceAt has an Euler-angle magnitude above
                // 4, marking them as targets.
                int[] adps = Adjacent(k);
                rips[k].SetActive(true);
                for(int i = 0; i < adps.Length; i++){
                    if(Mathf.Abs(Vector3.Magnitude(PieceAt(adps[i]).transform.eulerAngles)) > 4f){
                        shines[adps[i]].SetActive(true);
                    }
                }
            }
            else if(CanMove(k)){
                DeactivateShines();
                // Every WhoWaiting call must come before DeactivateRips, because the selected slot
                // is known only from its active rip.
                board[k] = Int32.Parse(PieceAt(WhoWaiting()).transform.GetChild(0).name);
                board[WhoWaiting()] = Int32.Parse(g.transform.GetChild(0).name);
                PieceAt(WhoWaiting()).GetComponent<PieceThings>().MoveTo(k, 1);
                g.GetComponent<PieceThings>().MoveTo(WhoWaiting(), 2);
                Check(k, WhoWaiting(), 1);
                DeactivateRips();
                CanClick = false;
            }
            else if(rips[k].activeInHierarchy){
                DeactivateShines();
                DeactivateRips();
            }
            else{
                // Any other tile becomes the new selection.
                DeactivateShines();
                DeactivateRips();
                int[] adps = Adjacent(k);
                rips[k].SetActive(true);
                for(int i = 0; i < adps.Length; i++){
                    if(Mathf.Abs(Vector3.Magnitude(PieceAt(adps[i]).transform.eulerAngles)) > 4f){
                        shines[adps[i]].SetActive(true);
                    }
                }
            }



        }
        if(code == 2 && Pending()){
            int k = Numb(g.transform.position);
            if(CanMove(k)){
                DeactivateShines();
                board[k] = Int32.Parse(PieceAt(WhoWaiting()).transform.GetChild(0).name);
                // The source slot becomes empty, and Check examines only the destination.
                board[WhoWaiting()] = -2;
                PieceAt(WhoWaiting()).GetComponent<PieceThings>().MoveTo(k, 0);
                Check(k, -1, 1);
                DeactivateRips();
                CanClick = false;
            }
            else{
                DeactivateShines();
                DeactivateRips();
            }
        }
    }
    /// <summary>
    /// Returns the first object hit by a ray cast 8 units along +z, starting from z = -1 at slot a.
    /// </summary>
    public GameObject PieceAt(int a){
        RaycastHit hit;
        Physics.Raycast(Pos(a, -0.25f), Vector3.forward, out hit, 8);
        return hit.transform.gameObject;
    }

    private void DeactivateShines(){
        for(int i = 0; i < shines.Length; i++){
            shines[i].SetActive(false);
        }
    }
    private void DeactivateRips(){
        for(int i = 0; i < rips.Length; i++){
            rips[i].SetActive(false);
        }
    }
    public bool Pending(){
        return !(WhoWaiting() == -1);
    }
    /// <summary>
    /// First slot whose rip is active, or -1 when nothing is selected.
    /// </summary>
    public int WhoWaiting(){
        for(int i = 0; i < rips.Length; i++){
            if(rips[i].activeInHierarchy){
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// A slot is a legal target only while its shine is active; out-of-range indices give false.
    /// </summary>
    public bool CanMove(int a){
        if(a < 0 || a >= shines.Length){
            print("CanMove index out of bounds.");
            return false;
        }
        return shines[a].activeInHierarchy; 
    }

    /// <summary>
    /// Slot 0 is the origin, and slots 1 to 7 run clockwise from the top at radius r1. Outer slots
    /// come in groups of three: offset 0 at r2, offset 1 17.891 degrees clockwise of it, offset 2
    /// the same distance counterclockwise of the next group's offset 0. Example: a = 8 gives 270 +
    /// 3*51.43 = 64.29 degrees at 1.024*4 = 4.096 units.
    /// </summary>
    public Vector3 Pos(int a, float z=0){//according to numb
        if(a == 0){
            return Vector3.forward*z*mult;
        }
        if(1 <= a && a <= 7){
            return new Vector3(Mathf.Cos((t1+(1-a)*theta)*rad)*r1, Mathf.Sin((t1+(1-a)*theta)*rad)*r1, z)*mult;
        }
        if(8 <= a && a <= 28){
            if((a-8)%3 == 0){
                return new Vector3(Mathf.Cos((t2+(3-(a-8)/3)*theta)*rad)*r2, Mathf.Sin((t2+(3-(a-8)/3)*theta)*rad)*r2, z)*mult;
            }
            if((a-8)%3 == 1){
                return new Vector3(Mathf.Cos((t3+(3-(a-8)/3)*theta)*rad)*r3, Mathf.Sin((t3+(3-(a-8)/3)*theta)*rad)*r3, z)*mult;
            }
            return new Vector3(Mathf.Cos((t4+(2-(a-8)/3)*theta)*rad)*r3, Mathf.Sin((t4+(2-(a-8)/3)*theta)*rad)*r3, z)*mult;
        }
        print("Pos index out of bounds.");
        return new Vector3(-1, -1, -1);
    }
    /// <summary>
    /// Inverse of Pos on x and y only: the first slot within 0.1 units, or -1.
    /// </summary>
    public int Numb(Vector3 a){
        Vector3 c = new Vector3(a.x, a.y, 0);
        for(int i = 0; i < 29; i++){
            if(Vector3.Distance(Pos(i), c) < 0.1f){
                return i;
            }
        }
        print("Numb failed to find.");
        return -1;
    }
    /// <summary>
    /// Neighbour count of slot a, equal to the length Adjacent returns.
    /// </summary>
    public int Neighbors(int a){
        if(0 <= a && a <= 7){
            return 7;
        }
        if(8 <= a && a <= 28){
            if((a-8)%3 == 0){
                return 4;
            }
            return 3;
        }
        print("Neighbors index out of bounds.");
        return -1;
    }
    /// <summary>
    /// The centre touches 1 to 7. Inner slot a touches the centre, both inner neighbours and four
    /// outer slots from ((a+5)%7)*3+8, wrapping 28 to 8; for a = 2 these are 8 to 11. Outer
    /// offset-0 slots touch two inner slots and both ring neighbours; the others touch their ring
    /// neighbours and one inner slot.
    /// </summary>
    public int[] Adjacent(int a){
        if(a == 0){
            return new int[]{1, 2, 3, 4, 5, 6, 7};
        }
        if(1 <= a && a <= 7){
            int[] adps = new int[7];
            adps[0] = 0;
            adps[1] = a%7+1;
            adps[2] = (a+5)%7+1;
            adps[3] = ((a+5)%7)*3+8;
            adps[4] = adps[3]+1;
            adps[5] = adps[4]+1;
            adps[6] = (adps[5]==28)? 8 : adps[5]+1;
            return adps;
        }
        if(8 <= a && a <= 28){
            if((a-8)%3 == 0){
                int[] adps = new int[4];
                adps[0] = (a-8)/3+1;
                adps[1] = adps[0]%7+1;
                adps[2] = a+1;
                adps[3] = (a==8)? 28 : a-1;
                return adps;
            }
            return new int[]{(a==28)? 8 : a+1, a-1, ((a-8)/3+1)%7+1};
        }
        print("Adjacent index out of range.");
        return new int[]{};
    }
}
