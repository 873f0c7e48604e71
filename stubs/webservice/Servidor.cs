// Stand-in for the app's servers (its own API, Google News RSS, the football/news APIs of Common/), so the app runs on this machine: the paths it serves.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Xml.Linq;

namespace SELRIVIA.Webservice;

public static class Servidor
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// Builds the server on 127.0.0.1:5080, or on what --urls (or ASPNETCORE_URLS) says; the tests
    /// pass http://127.0.0.1:0, start it and read app.Urls. Every path is matched whatever the host.
    /// </summary>
    public static WebApplication Criar(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
        {
            builder.WebHost.UseUrls("http://127.0.0.1:5080");
        }
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
        builder.Services.ConfigureHttpJsonOptions(o =>
        {
            o.SerializerOptions.PropertyNamingPolicy = null;
            o.SerializerOptions.DictionaryKeyPolicy = null;
            o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
        });
        var app = builder.Build();
        Dados d = Dados.Carregar(Path.Combine(AppContext.BaseDirectory, "data.json"));
        MapearApi(app, d);
        MapearNoticias(app, d);
        MapearCommon(app, d);
        return app;
    }

    static string Q(HttpRequest r, string chave) => r.Query[chave].ToString();

    static int Inteiro(string texto, int falta = 0) => int.TryParse(texto, NumberStyles.Integer, Inv, out int v) ? v : falta;

    static bool Igual(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    static DateTime? Data(string texto) =>
        DateTime.TryParseExact(texto, new[] { "dd-MM-yyyy", "d-M-yyyy" }, Inv, DateTimeStyles.None, out DateTime v) ? v : null;

    static IResult Nulo() => Results.Content("null", "application/json; charset=utf-8");

    static string Bandeira(Liga l) => "https://flags.example/" + l.pais.ToLowerInvariant() + ".png";

    // The odds-range filters of GetMyGamesByDate and fJogosMundoDia: query name and the odd it bounds.
    static readonly (string filtro, string odd)[] Filtros =
    {
        ("Filtro1", "home_win"), ("Filtro2", "away_win"), ("Filtro1X", "win_1x"), ("Filtro2X", "win2x"), ("Filtro12", "win_12"),
        ("Filtro05", "more_05"), ("Filtro15", "more_15"), ("Filtro25", "more25"),
        ("Filtro05L", "less_05"), ("Filtro15L", "less_15"), ("Filtro25L", "less_25"),
    };

    // The tips OurGames sends, as the two prediction fields.
    static readonly Dictionary<string, (string casa, string fora)> Dicas = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Home Win"] = ("1", ""), ["Draw"] = ("X", ""), ["Away Win"] = ("", "2"),
        ["Home or Draw"] = ("1", "X"), ["Away Or Draw"] = ("X", "2"), ["Home Or Away"] = ("1", "2"),
    };

    // A bound of "0" or one that is not a number is no bound; "1.5" and "1,5" are both read.
    static decimal? Limite(string texto)
    {
        if (!decimal.TryParse(texto.Replace(',', '.'), NumberStyles.Number, Inv, out decimal v) || v == 0) return null;
        return v;
    }

    static bool NosFiltros(Dados d, HttpRequest r, Jogo j)
    {
        foreach (var (filtro, odd) in Filtros)
        {
            decimal valor = d.Odd(j, odd);
            decimal? de = Limite(Q(r, filtro + "_I")), ate = Limite(Q(r, filtro + "_F"));
            if ((de != null && valor < de) || (ate != null && valor > ate)) return false;
        }
        return true;
    }

    static bool NaDica(Dados d, string dica, Jogo j)
    {
        if (dica == "" || Igual(dica, "ALL")) return true;
        if (!Dicas.TryGetValue(dica, out var par)) return false;
        Previsao p = d.Prever(j);
        return p.tipcasa == par.casa && p.tipfora == par.fora;
    }

    // One game as the app's cEntityGames.Fixture: the date in the given format, shifted by utc hours.
    static Dictionary<string, object> Fixture(Dados d, Jogo j, string formato = "dd-MM-yyyy", int utc = 0)
    {
        Equipa c = d.EquipaDe(j.casa), f = d.EquipaDe(j.fora);
        Liga l = d.LigaPrincipal(c);
        Previsao p = d.Prever(j);
        DateTime inicio = j.Inicio.AddHours(utc);
        bool comGolos = j.estado != 2;
        return new Dictionary<string, object>
        {
            ["idgame"] = j.id, ["idExterno"] = j.ext, ["_date"] = inicio.ToString(formato, Inv), ["_time"] = inicio.ToString("HH:mm", Inv),
            ["status"] = j.estado, ["matchday"] = j.ronda,
            ["liga"] = l.codigo, ["leagueName"] = l.nome, ["imagem"] = Bandeira(l), ["contry_img"] = Bandeira(l),
            ["idcasa"] = c.id, ["idfora"] = f.id, ["homeTeamName"] = c.nome, ["awayTeamName"] = f.nome, ["casa"] = c.nome, ["fora"] = f.nome,
            ["homeTeamName_Logo"] = c.emblema, ["awayTeamName_Logo"] = f.emblema, ["logohome"] = c.emblema, ["logoaway"] = f.emblema,
            ["homeStadium"] = c.estadio,
            ["resultado"] = comGolos ? j.GolosCasa + "-" + j.GolosFora : "-",
            ["result"] = new
            {
                goalsHomeTeam = comGolos ? j.GolosCasa : (int?)null, goalsAwayTeam = comGolos ? j.GolosFora : (int?)null,
                halfTime = new { goalsHomeTeam = comGolos ? j.IntervaloCasa : (int?)null, goalsAwayTeam = comGolos ? j.IntervaloFora : (int?)null },
            },
            ["casagolosmarcados"] = j.GolosCasa.ToString(Inv), ["casagolossofridos"] = j.GolosFora, ["casagolosmarcadoshalf"] = j.IntervaloCasa, ["casagolossofridoshalf"] = j.IntervaloFora,
            ["foragolosmarcados"] = j.GolosFora, ["foragolossofridos"] = j.GolosCasa, ["foragolosmarcadoshalf"] = j.IntervaloFora, ["foragolossofridoshalf"] = j.IntervaloCasa,
            ["finalgolosmarcados"] = j.GolosCasa, ["finalgolossofridos"] = j.GolosFora,
            ["jogoscasa"] = p.jogoscasa.ToString(Inv), ["jogosfora"] = p.jogosfora.ToString(Inv),
            ["vitoriascasa"] = p.casa.ToString(Inv), ["empatescasa"] = p.empate.ToString(Inv), ["derrotascasa"] = p.fora.ToString(Inv),
            ["vitoriasfora"] = p.fora.ToString(Inv), ["empatesfora"] = p.empate.ToString(Inv), ["derrotasfora"] = p.casa.ToString(Inv),
            ["prevgolosh"] = p.tipcasa, ["prevgolosa"] = p.tipfora, ["prevstatus"] = p.jogoscasa + p.jogosfora > 0 ? 1 : 0,
            ["games_percentprev"] = p.percentagem,
            ["Odd1"] = d.Odd(j, "home_win"), ["Oddx"] = d.Odd(j, "draw"), ["Odd2"] = d.Odd(j, "away_win"),
            ["Odd1x"] = d.Odd(j, "win_1x"), ["Odd12"] = d.Odd(j, "win_12"), ["Oddx2"] = d.Odd(j, "win2x"),
            ["OddMore05"] = d.Odd(j, "more_05"), ["OddMore15"] = d.Odd(j, "more_15"), ["OddMore25"] = d.Odd(j, "more25"),
            ["OddLess05"] = d.Odd(j, "less_05"), ["OddLess15"] = d.Odd(j, "less_15"), ["OddLess25"] = d.Odd(j, "less_25"),
            ["Linkvideo"] = j.video, ["LinkSumario"] = j.sumario ?? "",
            ["HasError"] = false, ["ErrorDescription"] = null,
        };
    }

    static object Dia(IEnumerable<Dictionary<string, object>> fixtures)
    {
        var lista = fixtures.ToList();
        return new { timeFrameStart = (object)null, timeFrameEnd = (object)null, count = lista.Count, fixtures = lista };
    }

    // GetStatsGame: the game's Fixture with Analise1..4 V/E/D from both clubs' records before it.
    // 1: points of the home club (V) and of the away club (D) in their last 6 games, draws of both (E).
    // 2: home wins of the home club (V), draws of both at those venues (E), away wins of the away club (D), in %.
    // 3 and 4: % of the home club's home games (V), of the away club's away games (D) and of both (E)
    // in which both teams scored (3), or with more than 2.5 goals (4).
    static Dictionary<string, object> Estatisticas(Dados d, Jogo j)
    {
        var fixture = Fixture(d, j);
        var ultCasa = d.UltimosJogos(j.casa, j.Inicio, 6);
        var ultFora = d.UltimosJogos(j.fora, j.Inicio, 6);
        int Pontos(List<Jogo> jogos, int equipa) => jogos.Sum(g =>
        {
            int marcados = g.casa == equipa ? g.GolosCasa : g.GolosFora, sofridos = g.casa == equipa ? g.GolosFora : g.GolosCasa;
            return marcados > sofridos ? 3 : marcados == sofridos ? 1 : 0;
        });
        var emCasa = d.JogosEmCasa(j.casa, j.Inicio);
        var fora = d.JogosFora(j.fora, j.Inicio);
        var ambos = emCasa.Concat(fora).ToList();
        int P(List<Jogo> jogos, Func<Jogo, bool> condicao) => Dados.Percentagem(jogos.Count(condicao), jogos.Count);
        Func<Jogo, bool> ambosMarcam = g => g.GolosCasa > 0 && g.GolosFora > 0, mais25 = g => g.GolosCasa + g.GolosFora > 2;
        fixture["Analise1V"] = (decimal)Pontos(ultCasa, j.casa);
        fixture["Analise1E"] = (decimal)(ultCasa.Count(g => g.GolosCasa == g.GolosFora) + ultFora.Count(g => g.GolosCasa == g.GolosFora));
        fixture["Analise1D"] = (decimal)Pontos(ultFora, j.fora);
        fixture["Analise2V"] = (decimal)P(emCasa, g => g.GolosCasa > g.GolosFora);
        fixture["Analise2E"] = (decimal)P(ambos, g => g.GolosCasa == g.GolosFora);
        fixture["Analise2D"] = (decimal)P(fora, g => g.GolosFora > g.GolosCasa);
        fixture["Analise3V"] = (decimal)P(emCasa, ambosMarcam);
        fixture["Analise3E"] = (decimal)P(ambos, ambosMarcam);
        fixture["Analise3D"] = (decimal)P(fora, ambosMarcam);
        fixture["Analise4V"] = (decimal)P(emCasa, mais25);
        fixture["Analise4E"] = (decimal)P(ambos, mais25);
        fixture["Analise4D"] = (decimal)P(fora, mais25);
        return fixture;
    }

    static object Classificacao(Dados d, string codigo, string accao)
    {
        Liga l = d.LigaDe(codigo);
        accao = accao.ToUpperInvariant();
        string erro = l == null ? "League '" + codigo + "' not found" : accao is "TOTAL" or "HOME" or "AWAY" ? null : "Unknown action '" + accao + "'";
        if (erro != null)
        {
            return new
            {
                BookNr = (string)null, DateTable = Dados.Hoje.ToString("dd-MM-yyyy", Inv), HasError = true, ErrorDescription = erro,
                competition = (object)null, season = (object)null, standings = (object)null,
            };
        }
        var linhas = d.Classificacao(l.codigo, accao);
        int topo = linhas.Count >= 8 ? 4 : 2, fundo = linhas.Count >= 8 ? 2 : 1;
        var tabela = new List<Dictionary<string, object>>();
        for (int i = 0; i < linhas.Count; i++)
        {
            Linha x = linhas[i];
            bool cima = i < topo, baixo = i >= linhas.Count - fundo;
            var linha = new Dictionary<string, object>
            {
                ["position"] = i + 1, ["team"] = new { id = x.equipa.id, name = x.equipa.nome, crestUrl = x.equipa.emblema },
                ["playedGames"] = x.jogos, ["won"] = x.vitorias, ["draw"] = x.empates, ["lost"] = x.derrotas, ["points"] = x.pontos,
                ["goalsFor"] = x.marcados, ["goalsAgainst"] = x.sofridos, ["goalDifference"] = x.marcados - x.sofridos,
            };
            for (int k = 1; k <= 6; k++)
            {
                linha["last_" + k] = k <= x.forma.Count ? x.forma[k - 1] : "";
                linha["result_" + k] = linha["last_" + k];
            }
            linha["backcolor"] = cima ? "#2196F3" : baixo ? "Red" : "#f5f5f5";
            linha["forecolor"] = cima || baixo ? "White" : "Black";
            tabela.Add(linha);
        }
        var jogos = d.JogosDe(l.codigo).ToList();
        return new
        {
            BookNr = l.codigo, DateTable = Dados.Hoje.ToString("dd-MM-yyyy", Inv), HasError = false, ErrorDescription = (string)null,
            competition = new { href = "/api/Bet/GetMyLeague?league=" + l.codigo },
            season = new
            {
                id = d.epoca, startDate = jogos.Min(j => j.Inicio).ToString("yyyy-MM-dd", Inv), endDate = jogos.Max(j => j.Inicio).ToString("yyyy-MM-dd", Inv),
                currentMatchday = jogos.Where(j => j.Terminado).Select(j => j.ronda).DefaultIfEmpty(0).Max(), winner = (object)null,
            },
            standings = new { table = tabela },
        };
    }

    // A player as the app's cEntityPlayer.
    static Dictionary<string, object> Jogador(Jogador p, Equipa e) => new Dictionary<string, object>
    {
        ["listapaises"] = new List<string>(), ["listaposicao"] = new List<string>(),
        ["clubeid"] = e.id.ToString(Inv), ["clube"] = e.nome, ["imagemclube"] = e.emblema,
        ["nome"] = p.nome, ["idade"] = p.idade, ["posicao"] = p.posicao, ["valor"] = p.valor, ["pais"] = p.pais, ["numero"] = p.numero,
        ["imagem"] = "https://players.example/" + e.id + "/" + p.numero + ".png", ["linkjogador"] = "https://players.example/" + e.id + "/" + p.numero,
        ["golos"] = p.golos, ["cErro"] = false, ["cerrodesc"] = "",
    };

    static IEnumerable<(Jogador p, Equipa e)> JogadoresDe(Dados d, string liga) =>
        d.EquipasDe(liga).SelectMany(e => e.plantel.Select(p => (p, e)));

    static void MapearApi(WebApplication app, Dados d)
    {
        app.MapGet("/api/Bet/GetMyLeague", (HttpRequest r) => Classificacao(d, Q(r, "league"), Q(r, "action")));
        app.MapGet("/api/Bet/GetMyLeagueMLS", (HttpRequest r) => Classificacao(d, Q(r, "league"), Q(r, "action")));

        // A club's finished games, newest first: homeaway 1 at home, 2 away, 4 all; day is the last round.
        app.MapGet("/api/Bet/GetGamesByClub", (HttpRequest r) =>
        {
            Equipa e = d.EquipaDe(Q(r, "club"));
            int modo = Inteiro(Q(r, "homeaway")), ate = Inteiro(Q(r, "day"), 99);
            if (e == null || !d.Pertence(e, Q(r, "league")) || !(modo is 1 or 2 or 4)) return new List<Dictionary<string, object>>();
            return d.JogosDaEquipa(e.id).Where(j => j.Terminado && j.ronda <= ate && (modo == 4 || (modo == 1 ? j.casa == e.id : j.fora == e.id)))
                .OrderByDescending(j => j.Inicio).Select(j => Fixture(d, j)).ToList();
        });

        app.MapGet("/api/Bet/GetHeadToHead", (HttpRequest r) =>
        {
            int a = Inteiro(Q(r, "clubHome")), b = Inteiro(Q(r, "clubAway"));
            return d.jogos.Where(j => j.Terminado && ((j.casa == a && j.fora == b) || (j.casa == b && j.fora == a)))
                .OrderByDescending(j => j.Inicio).Select(j => Fixture(d, j)).ToList();
        });

        // The season's games of a club, played and to come, in date order.
        List<Dictionary<string, object>> Temporada(HttpRequest r, Func<Jogo, int, bool> escolha)
        {
            int clube = Inteiro(Q(r, "_ClubHome"));
            if (Q(r, "_Season") != d.epoca.ToString(Inv)) return new List<Dictionary<string, object>>();
            return d.JogosDaEquipa(clube).Where(j => escolha(j, clube)).OrderBy(j => j.Inicio).Select(j => Fixture(d, j)).ToList();
        }
        app.MapGet("/api/Bet/GetAllTeamGames", (HttpRequest r) => Temporada(r, (j, c) => true));
        app.MapGet("/api/Bet/GetAllTeamGamesHome", (HttpRequest r) => Temporada(r, (j, c) => j.casa == c));
        app.MapGet("/api/Bet/GetAllTeamGamesAway", (HttpRequest r) => Temporada(r, (j, c) => j.fora == c));

        app.MapGet("/api/Bet/GetLocalClubData", (HttpRequest r) =>
        {
            Equipa e = d.EquipaDe(Q(r, "_TeamId"));
            if (e == null) return Nulo();
            return Results.Json(new
            {
                id = e.id, name = e.nome, shortName = e.nome, crestUrl = e.emblema, venue = e.estadio,
                squad = e.plantel.Select(p => Jogador(p, e)).ToList(),
            });
        });

        app.MapGet("/api/Bet/GetMyGamesLeague", (HttpRequest r) =>
        {
            int ronda = Inteiro(Q(r, "day"));
            var jogos = Q(r, "epoca") == d.epoca.ToString(Inv) ? d.JogosDe(Q(r, "liga")).Where(j => j.ronda == ronda) : Enumerable.Empty<Jogo>();
            return Dia(jogos.OrderBy(j => j.Inicio).Select(j => Fixture(d, j)));
        });

        // The day's games of every league (or of LeagueId's) as cListaJogos, filtered by the odds ranges.
        app.MapGet("/api/Bet/fJogosMundoDia", (HttpRequest r) =>
        {
            DateTime? dia = Data(Q(r, "_DataJogo"));
            Liga escolhida = d.LigaDe(Inteiro(Q(r, "LeagueId")));
            var lista = new List<Dictionary<string, object>>();
            if (dia == null) return lista;
            foreach (Jogo j in d.jogos.Where(j => j.Inicio.Date == dia).OrderBy(j => j.Inicio))
            {
                Equipa c = d.EquipaDe(j.casa), f = d.EquipaDe(j.fora);
                Liga l = d.LigaPrincipal(c);
                if ((escolhida != null && !d.Pertence(c, escolhida.codigo)) || !NosFiltros(d, r, j)) continue;
                var item = new Dictionary<string, object>
                {
                    ["cIdJogo"] = j.ext, ["cJogoEqipas"] = c.nome + "-" + f.nome, ["cLiga"] = l.codigo, ["league"] = l.id, ["nome_liga"] = l.nome,
                    ["ligas"] = new[] { new { cId = l.id, cNome = l.nome, cIdBet = l.id, cErro = "N", cerrodesc = "", cIdClube = 0, codds = "" } },
                    ["casa_id"] = c.id, ["fora_id"] = f.id, ["nome_casa"] = c.nome, ["nome_fora"] = f.nome, ["flag_image"] = Bandeira(l),
                    ["home_goals"] = j.GolosCasa, ["away_gols"] = j.GolosFora,
                    ["home_goals_alfa"] = j.estado == 2 ? "-" : j.GolosCasa.ToString(Inv), ["away_gols_alfa"] = j.estado == 2 ? "-" : j.GolosFora.ToString(Inv),
                    ["status_alfa"] = j.estado == 2 ? "no" : j.estado == 1 ? "FT" : j.minuto + "'",
                    ["game_date"] = j.Inicio.ToString("dd-MM-yyyy", Inv), ["game_hour"] = j.Inicio.ToString("HH:mm", Inv),
                    ["bet"] = 0, ["used"] = 0, ["HasError"] = false, ["HasErrorDesc"] = "",
                };
                foreach (string odd in d.odds)
                {
                    item[odd] = d.Odd(j, odd);
                    item[odd + "HT"] = d.Odd(j, odd, true);
                }
                lista.Add(item);
            }
            return lista;
        });

        // The league's games from _GameDate on (local dates and times by _Utc), with ISO dates.
        app.MapGet("/api/Content/GetMyNextGamesByDate", (HttpRequest r) =>
        {
            DateTime? dia = Data(Q(r, "_GameDate"));
            int utc = Inteiro(Q(r, "_Utc"));
            var jogos = dia == null ? Enumerable.Empty<Jogo>() : d.JogosDe(Q(r, "LeagueId")).Where(j => j.Inicio.AddHours(utc).Date >= dia);
            return Dia(jogos.OrderBy(j => j.Inicio).ThenBy(j => j.id).Select(j => Fixture(d, j, "yyyy-MM-dd", utc)));
        });

        // Every league's games of _GameDate, filtered by the tip and the odds ranges.
        app.MapGet("/api/Content/GetMyGamesByDate", (HttpRequest r) =>
        {
            DateTime? dia = Data(Q(r, "_GameDate"));
            int utc = Inteiro(Q(r, "_Utc"));
            string dica = Q(r, "_Tip").Trim();
            var jogos = dia == null ? Enumerable.Empty<Jogo>()
                : d.jogos.Where(j => j.Inicio.AddHours(utc).Date == dia && NosFiltros(d, r, j) && NaDica(d, dica, j));
            return Dia(jogos.OrderBy(j => j.Inicio).ThenBy(j => j.id).Select(j => Fixture(d, j, "dd-MM-yyyy", utc)));
        });

        app.MapGet("/api/Content/GetGameOdds", (HttpRequest r) =>
        {
            string texto = Q(r, "_GameId");
            long id = double.TryParse(texto.Replace(',', '.'), NumberStyles.Float, Inv, out double v) ? (long)v : 0;
            Jogo j = d.jogos.FirstOrDefault(x => x.ext == id);
            var odds = new Dictionary<string, object> { ["idGame"] = texto };
            if (j == null)
            {
                odds["erro"] = "S";
                odds["errodesc"] = "Game " + texto + " not found";
                return odds;
            }
            foreach (string odd in d.odds)
            {
                odds[odd] = d.Odd(j, odd);
                odds[odd + "HT"] = d.Odd(j, odd, true);
            }
            odds["erro"] = "N";
            odds["errodesc"] = "";
            return odds;
        });

        app.MapGet("/api/Report/GetStatsGame", (HttpRequest r) =>
        {
            Jogo j = d.JogoDe(Inteiro(Q(r, "_IdGame")));
            return j == null ? Nulo() : Results.Json(Estatisticas(d, j));
        });

        // Scorers of a league, most goals first; numero carries the goals, as the scorers list shows it.
        app.MapGet("/api/Content/ListLigueTopScores", (HttpRequest r) =>
            JogadoresDe(d, Q(r, "_Entidade")).Where(x => x.p.golos > 0).OrderByDescending(x => x.p.golos).ThenBy(x => x.p.nome)
                .Select(x =>
                {
                    var jogador = Jogador(x.p, x.e);
                    jogador["numero"] = x.p.golos.ToString(Inv);
                    return jogador;
                }).ToList());

        app.MapGet("/api/Content/ListLigueTeams", (HttpRequest r) =>
            d.EquipasDe(Q(r, "_Entidade")).OrderBy(e => e.nome).Select(e => new
            {
                team_id = e.id, team_name = e.nome, team_big_logo = e.emblema, team_stadium = e.estadio, team_value = e.valor,
                team_value_date = e.valordata, team_descri = e.descricao, cErro = false, cerrodesc = "",
            }).ToList());

        app.MapGet("/api/Content/ListLiguePlayers", (HttpRequest r) =>
        {
            var todos = JogadoresDe(d, Q(r, "_Entidade")).ToList();
            var paises = todos.Select(x => x.p.pais).Distinct().OrderBy(x => x).ToList();
            var posicoes = todos.Select(x => x.p.posicao).Distinct().ToList();
            return todos.OrderBy(x => x.e.nome).ThenBy(x => Inteiro(x.p.numero)).Select(x =>
            {
                var jogador = Jogador(x.p, x.e);
                jogador["listapaises"] = paises;
                jogador["listaposicao"] = posicoes;
                return jogador;
            }).ToList();
        });

        // The league's about text in _Lang (BR and PT stand in for each other, then EN).
        app.MapGet("/api/Content/GetAppInfo", (HttpRequest r) =>
        {
            Liga l = d.LigaDe(Q(r, "_Entidade"));
            if (l != null && l.info == null && l.mae != null) l = d.LigaDe(l.mae);
            if (l == null || l.info == null)
            {
                return new { appinfo = (string)null, HasError = true, HasErrorMessage = "League '" + Q(r, "_Entidade") + "' not found" };
            }
            string lingua = Q(r, "_Lang").ToUpperInvariant();
            string par = lingua == "BR" ? "PT" : lingua == "PT" ? "BR" : "EN";
            string texto = l.info.GetValueOrDefault(lingua) ?? l.info.GetValueOrDefault(par) ?? l.info.GetValueOrDefault("EN");
            return new { appinfo = texto, HasError = false, HasErrorMessage = "" };
        });
    }

    // Google News RSS: items of the country gl, searched by q (the league's search word or words of
    // the title) or of a topic; newest first.
    static IResult Rss(Dados d, HttpRequest r, string pesquisa, string tema)
    {
        string gl = Q(r, "gl");
        var itens = d.noticias.Where(n => gl == "" || Igual(d.LigaDe(n.liga)?.pais, gl));
        if (!string.IsNullOrWhiteSpace(pesquisa))
        {
            pesquisa = pesquisa.Trim();
            // Here a query matches only as one case-insensitive run of text in a title, or as a
            // league's whole search word. Google News instead searches the words of q, so the
            // words need not stand side by side.
            itens = itens.Where(n => Igual(d.LigaDe(n.liga)?.pesquisa, pesquisa) || n.titulo.Contains(pesquisa, StringComparison.OrdinalIgnoreCase));
        }
        if (tema != null) itens = itens.Where(n => Igual(n.tema, tema));
        var canal = new XElement("channel",
            new XElement("title", "News"), new XElement("link", "https://news.google.com/"),
            new XElement("language", Q(r, "hl")), new XElement("description", "News"),
            itens.OrderByDescending(n => n.Data).Select(n => new XElement("item",
                new XElement("title", n.titulo + " - " + n.fonte),
                new XElement("link", n.link),
                new XElement("guid", new XAttribute("isPermaLink", "false"), n.link),
                new XElement("pubDate", n.Data.ToString("r", Inv)),
                new XElement("description", n.titulo),
                new XElement("source", new XAttribute("url", "https://" + new Uri(n.link).Host), n.fonte))));
        var rss = new XElement("rss", new XAttribute("version", "2.0"), canal);
        return Results.Text("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + rss, "application/xml; charset=utf-8");
    }

    static void MapearNoticias(WebApplication app, Dados d)
    {
        app.MapGet("/rss", (HttpRequest r) => Rss(d, r, null, null));
        app.MapGet("/rss/search", (HttpRequest r) => Rss(d, r, Q(r, "q"), null));
        app.MapGet("/rss/headlines/section/topic/{tema}", (HttpRequest r, string tema) => Rss(d, r, null, tema));
    }

    // The football API (league ids as in data.json), the transfers API and newsapi, as Common/ reads them.
    static void MapearCommon(WebApplication app, Dados d)
    {
        app.MapGet("/v2/leagueTable/{ano}/{id}", (string ano, string id) =>
        {
            Liga l = d.LigaDe(Inteiro(id));
            var grupos = new List<List<object>>();
            if (l != null && ano == d.epoca.ToString(Inv))
            {
                var ligas = d.ligas.Where(x => x.mae == l.codigo).DefaultIfEmpty(l);
                grupos = ligas.Select(g => d.Classificacao(g.codigo, "TOTAL").Select((x, i) => (object)new
                {
                    rank = i + 1, team_id = x.equipa.id, teamName = x.equipa.nome, logo = x.equipa.emblema, group = g.nome,
                    forme = string.Concat(x.forma.Take(5)), points = x.pontos, goalsDiff = x.marcados - x.sofridos,
                    all = new { matchsPlayed = x.jogos, played = x.jogos, win = x.vitorias, draw = x.empates, lose = x.derrotas, goalsFor = x.marcados, goalsAgainst = x.sofridos },
                }).ToList()).ToList();
            }
            return new { api = new { results = grupos.Count, standings = grupos } };
        });

        // Games in play, and today's finished ones.
        app.MapGet("/v2/fixtures/live", () =>
        {
            var jogos = d.jogos.Where(j => j.estado == 3 || (j.Terminado && j.dia == 0)).OrderBy(j => j.Inicio).Select(j =>
            {
                Equipa c = d.EquipaDe(j.casa), f = d.EquipaDe(j.fora);
                return new
                {
                    fixture_id = j.id, league_id = d.LigaPrincipal(c).id, event_date = j.Inicio.ToString("yyyy-MM-ddTHH:mm:ssZ", Inv), round = "Regular Season - " + j.ronda,
                    homeTeamId = c.id, awayTeamId = f.id, homeTeam = c.nome, awayTeam = f.nome, goalsHomeTeam = j.GolosCasa, goalsAwayTeam = j.GolosFora,
                    statusShort = j.Terminado ? "FT" : j.minuto == 45 ? "HT" : j.minuto.ToString(Inv), elapsed = j.Terminado ? 90 : j.minuto,
                };
            }).ToList();
            return new { api = new { results = jogos.Count, fixtures = jogos } };
        });

        app.MapGet("/v2/teams/team/{id}/{ano}", (string id, string ano) =>
        {
            Equipa e = d.EquipaDe(id);
            var equipas = e == null || ano != d.epoca.ToString(Inv)
                ? new List<object>()
                : new List<object> { new { team_id = e.id, name = e.nome, logo = e.emblema, country = d.LigaPrincipal(e).pais_nome, venue_name = e.estadio } };
            return new { api = new { results = equipas.Count, teams = equipas } };
        });

        // Transfers into or out of a club: players whose record names a former club.
        app.MapGet("/transfers", (HttpRequest r) =>
        {
            int clube = Inteiro(Q(r, "teamid"));
            var lista = d.equipas.SelectMany(e => e.plantel.Where(p => p.transferencia != null).Select(p => (p, e)))
                .Where(x => x.e.id == clube || x.p.transferencia.de == clube)
                .OrderByDescending(x => x.p.transferencia.dia)
                .Select(x => new
                {
                    player_name = x.p.nome, team_in = x.e.nome, team_out = d.EquipaDe(x.p.transferencia.de)?.nome,
                    transfer_date = Dados.Hoje.AddDays(x.p.transferencia.dia).ToString("yyyy-MM-dd", Inv), type = x.p.transferencia.tipo,
                }).ToList();
            return new { api = new { results = lista.Count, transfers = lista } };
        });

        // newsapi top headlines of a category (the news topic), optionally of a country and a query.
        app.MapGet("/v2/top-headlines", (HttpRequest r) =>
        {
            // newsapi refuses a request that has no API key. It also refuses a top-headlines
            // request that has none of country, category, sources or q. This stub ignores any key,
            // and with no parameters it returns every stored item.
            string categoria = Q(r, "category"), pais = Q(r, "country"), pesquisa = Q(r, "q");
            // author is the source's name, and urlToImage is the article link with .jpg appended,
            // not an image that link serves. newsapi gives the article's own author and image URL,
            // or null.
            var artigos = d.noticias
                .Where(n => (categoria == "" || Igual(n.tema, categoria)) && (pais == "" || Igual(d.LigaDe(n.liga)?.pais, pais))
                    && (pesquisa == "" || n.titulo.Contains(pesquisa, StringComparison.OrdinalIgnoreCase)))
                .OrderByDescending(n => n.Data).Select(n => new
                {
                    source = new { id = (string)null, name = n.fonte }, author = n.fonte, title = n.titulo + " - " + n.fonte,
                    description = n.titulo + ". " + d.LigaDe(n.liga)?.nome, url = n.link, urlToImage = n.link + ".jpg",
                    publishedAt = n.Data.ToString("yyyy-MM-ddTHH:mm:ssZ", Inv), content = n.titulo,
                }).ToList();
            // All matches come back at once, where newsapi pages them (20 per page by default), so
            // totalResults here always equals the number of articles sent.
            return new { status = "ok", totalResults = artigos.Count, articles = artigos };
        });
    }
}
