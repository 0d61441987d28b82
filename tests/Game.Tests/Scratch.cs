using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
[Collection("game")]
public class Scratch
{
    [Fact]
    public void Explore()
    {
        var w = new StringWriter();
        string log = Play.Log(() => {
        MainChar p = Play.InStage();
        var st = MainCharStat.getInstance();
        w.WriteLine($"weapon={p.myWeapon.itemID} cat={p.myWeapon.myCategory}");
        Play.Walk(p.transform.position + new Vector3(0,0,5));
        for (int i=0;i<40;i++){
          var e = Object.FindObjectsOfType<Enemy>().FirstOrDefault();
          if (e==null) { w.WriteLine("no enemy"); break; }
          float dist = Vector3.Distance(e.transform.position, p.transform.position);
          w.WriteLine($"i{i} enemy {e.transform.position} hp={e.curHp} st={e.Status} player={p.transform.position} hp={st.myCurrHP} dist={dist} exp={st.myExp} lv={st.myLevel} coin={Game.getInstance().myCoin} bullets={Object.FindObjectsOfType<Bullet>().Length}");
          if (dist > 6f) Play.Walk(e.transform.position, 5f, 3); else Play.Fire(e.transform.position, 15);
        }
        w.WriteLine($"exp={st.myExp} lv={st.myLevel} coin={Game.getInstance().myCoin} kills={st.numEnKill}");
        foreach (var d in Object.FindObjectsOfType<DropItem>()) w.WriteLine($"drop {d.name} {d.transform.position}");
        w.WriteLine(string.Join("\n", EngineLoop.Errors));
        });
        File.WriteAllText("/tmp/scratch.txt", w + "\n-----LOG\n" + log);
    }
}
