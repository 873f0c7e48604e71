// Stand-in for the app's servers (its own API, Google News RSS, the football/news APIs of Common/), so the app runs on this machine: its data file and what is computed from it.
using System.Globalization;
using System.Text.Json;

namespace SELRIVIA.Webservice;

public class Liga
{
    public int id { get; set; }
    public string codigo { get; set; }
    public string nome { get; set; }
    public string pais { get; set; }
    public string pais_nome { get; set; }
    public string pesquisa { get; set; }
    // The league this one is a conference of (MLSE and MLSW of MLS), or null.
    public string mae { get; set; }
    public Dictionary<string, string> info { get; set; }
}

public class Transferencia
{
    public int de { get; set; }
    public int dia { get; set; }
    public string tipo { get; set; }
}

public class Jogador
{
    public string nome { get; set; }
    public string idade { get; set; }
    public string posicao { get; set; }
    public string valor { get; set; }
    public string pais { get; set; }
    public string numero { get; set; }
    public int golos { get; set; }
    public Transferencia transferencia { get; set; }
}

public class Equipa
{
    public int id { get; set; }
    public string liga { get; set; }
    public string nome { get; set; }
    public string emblema { get; set; }
    public string estadio { get; set; }
    public string valor { get; set; }
    public string valordata { get; set; }
    public string descricao { get; set; }
    public List<Jogador> plantel { get; set; }
}

public class Jogo
{
    public int id { get; set; }
    public long ext { get; set; }
    public int ronda { get; set; }
    // Days from today (UTC) and kick-off time (UTC).
    public int dia { get; set; }
    public string hora { get; set; }
    // 1 finished, 2 scheduled, 3 live.
    public int estado { get; set; }
    public int casa { get; set; }
    public int fora { get; set; }
    public int minuto { get; set; }
    public int[] golos { get; set; }
    public int[] intervalo { get; set; }
    public decimal[] odds { get; set; }
    public decimal[] oddsht { get; set; }
    public string video { get; set; }
    public string sumario { get; set; }

    public DateTime Inicio => Dados.Hoje.AddDays(dia) + TimeSpan.Parse(hora, CultureInfo.InvariantCulture);
    public bool Terminado => estado == 1;
    public int GolosCasa => golos == null ? 0 : golos[0];
    public int GolosFora => golos == null ? 0 : golos[1];
    public int IntervaloCasa => intervalo == null ? 0 : intervalo[0];
    public int IntervaloFora => intervalo == null ? 0 : intervalo[1];
}

public class Noticia
{
    public string titulo { get; set; }
    public string fonte { get; set; }
    public string link { get; set; }
    // Hours before now.
    public int horas { get; set; }
    public string liga { get; set; }
    public string tema { get; set; }

    public DateTime Data
    {
        get
        {
            DateTime agora = DateTime.UtcNow;
            return new DateTime(agora.Year, agora.Month, agora.Day, agora.Hour, 0, 0, DateTimeKind.Utc).AddHours(-horas);
        }
    }
}

// One standings row.
public class Linha
{
    public Equipa equipa;
    public int jogos, vitorias, empates, derrotas, marcados, sofridos;
    public List<string> forma = new List<string>();
    public int pontos => vitorias * 3 + empates;
}

// A prediction from the two clubs' records before the game: percentages of 1, X and 2, the tip.
public class Previsao
{
    public int casa, empate, fora, jogoscasa, jogosfora;
    public string tipcasa = "0", tipfora = "0", percentagem = "0.00";
}

public class Dados
{
    public int epoca { get; set; }
    public List<string> odds { get; set; }
    public List<Liga> ligas { get; set; }
    public List<Equipa> equipas { get; set; }
    public List<Jogo> jogos { get; set; }
    public List<Noticia> noticias { get; set; }

    public static DateTime Hoje => DateTime.UtcNow.Date;

    public static Dados Carregar(string ficheiro)
    {
        var opcoes = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        return JsonSerializer.Deserialize<Dados>(File.ReadAllText(ficheiro), opcoes);
    }

    static bool Igual(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    public Liga LigaDe(string codigo) => ligas.FirstOrDefault(l => Igual(l.codigo, codigo));

    public Liga LigaDe(int id) => ligas.FirstOrDefault(l => l.id == id);

    public Equipa EquipaDe(int id) => equipas.FirstOrDefault(e => e.id == id);

    public Equipa EquipaDe(string texto) => int.TryParse(texto, out int id) ? EquipaDe(id) : null;

    public Jogo JogoDe(int id) => jogos.FirstOrDefault(j => j.id == id);

    // The league a team plays in for the app: MLS for both of its conferences.
    public Liga LigaPrincipal(Equipa e)
    {
        Liga l = LigaDe(e.liga);
        return l.mae == null ? l : LigaDe(l.mae);
    }

    public bool Pertence(Equipa e, string codigo) => Igual(e.liga, codigo) || Igual(LigaDe(e.liga)?.mae, codigo);

    public IEnumerable<Equipa> EquipasDe(string codigo) => equipas.Where(e => Pertence(e, codigo));

    public IEnumerable<Jogo> JogosDe(string codigo) => jogos.Where(j => Pertence(EquipaDe(j.casa), codigo));

    public IEnumerable<Jogo> JogosDaEquipa(int equipa) => jogos.Where(j => j.casa == equipa || j.fora == equipa);

    public decimal Odd(Jogo j, string nome, bool intervalo = false) => (intervalo ? j.oddsht : j.odds)[odds.IndexOf(nome)];

    // Standings of a league from its finished games: TOTAL, HOME (home games only) or AWAY (away
    // games only), up to a moment (all games when null). Sorted by points, goal difference, goals.
    public List<Linha> Classificacao(string codigo, string accao, DateTime? ate = null)
    {
        var linhas = EquipasDe(codigo).ToDictionary(e => e.id, e => new Linha { equipa = e });
        var feitos = JogosDe(codigo).Where(j => j.Terminado && (ate == null || j.Inicio < ate)).OrderByDescending(j => j.Inicio);
        foreach (Jogo j in feitos)
        {
            if (accao != "AWAY") Somar(linhas[j.casa], j.GolosCasa, j.GolosFora);
            if (accao != "HOME") Somar(linhas[j.fora], j.GolosFora, j.GolosCasa);
        }
        return linhas.Values.OrderByDescending(l => l.pontos).ThenByDescending(l => l.marcados - l.sofridos)
            .ThenByDescending(l => l.marcados).ThenBy(l => l.equipa.nome).ToList();
    }

    static void Somar(Linha l, int marcados, int sofridos)
    {
        l.jogos++;
        l.marcados += marcados;
        l.sofridos += sofridos;
        if (marcados > sofridos) { l.vitorias++; l.forma.Add("W"); }
        else if (marcados == sofridos) { l.empates++; l.forma.Add("D"); }
        else { l.derrotas++; l.forma.Add("L"); }
    }

    // Finished games before a moment: the home club's home games, or the away club's away games.
    public List<Jogo> JogosEmCasa(int equipa, DateTime ate) => jogos.Where(j => j.Terminado && j.Inicio < ate && j.casa == equipa).ToList();

    public List<Jogo> JogosFora(int equipa, DateTime ate) => jogos.Where(j => j.Terminado && j.Inicio < ate && j.fora == equipa).ToList();

    public List<Jogo> UltimosJogos(int equipa, DateTime ate, int quantos) =>
        JogosDaEquipa(equipa).Where(j => j.Terminado && j.Inicio < ate).OrderByDescending(j => j.Inicio).Take(quantos).ToList();

    // 1/X/2 percentages from the home club's home record and the away club's away record before
    // the game (each count eased by one, so a short record does not give 0 or 100); the tip is the
    // outcome of 50% or more, else the draw when it leads, else the two likeliest outcomes.
    public Previsao Prever(Jogo j)
    {
        var emCasa = JogosEmCasa(j.casa, j.Inicio);
        var fora = JogosFora(j.fora, j.Inicio);
        var p = new Previsao { jogoscasa = emCasa.Count, jogosfora = fora.Count };
        if (emCasa.Count + fora.Count == 0) return p;
        double Taxa(int x, int n) => (x + 1.0) / (n + 3.0);
        double p1 = (Taxa(emCasa.Count(g => g.GolosCasa > g.GolosFora), emCasa.Count) + Taxa(fora.Count(g => g.GolosFora < g.GolosCasa), fora.Count)) / 2;
        double px = (Taxa(emCasa.Count(g => g.GolosCasa == g.GolosFora), emCasa.Count) + Taxa(fora.Count(g => g.GolosFora == g.GolosCasa), fora.Count)) / 2;
        p.casa = (int)Math.Round(p1 * 100);
        p.empate = (int)Math.Round(px * 100);
        p.fora = 100 - p.casa - p.empate;
        int soma;
        if (p.casa >= 50) { p.tipcasa = "1"; p.tipfora = ""; soma = p.casa; }
        else if (p.fora >= 50) { p.tipcasa = ""; p.tipfora = "2"; soma = p.fora; }
        else if (p.empate >= p.casa && p.empate >= p.fora) { p.tipcasa = "X"; p.tipfora = ""; soma = p.empate; }
        else if (Math.Min(p.casa, Math.Min(p.empate, p.fora)) == p.fora) { p.tipcasa = "1"; p.tipfora = "X"; soma = p.casa + p.empate; }
        else if (Math.Min(p.casa, Math.Min(p.empate, p.fora)) == p.casa) { p.tipcasa = "X"; p.tipfora = "2"; soma = p.empate + p.fora; }
        else { p.tipcasa = "1"; p.tipfora = "2"; soma = p.casa + p.fora; }
        p.percentagem = Math.Clamp(soma, 10, 99).ToString("0.00", CultureInfo.InvariantCulture);
        return p;
    }

    public static int Percentagem(int parte, int todo) => todo == 0 ? 0 : (int)Math.Round(parte * 100.0 / todo);
}
