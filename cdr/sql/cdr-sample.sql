-- A day of sample calls for trying the reports: today's hours 8..17 on node 127.0.0.1, terminals
-- 1..3, mostly normal clearing (900), some busy (203) and no answer (214). Loaded once.
INSERT INTO "T_Call_Info" (call_id, call_type, call_state, call_datetime, call_year, call_month, call_day,
    call_duration, call_state_cause, node_ip, calling_loc_id, called_loc_id, calling_terminal_id,
    called_terminal_id, calling_party_num, calling_ip, calling_party_user, called_party_num, called_ip,
    called_party_user, disconnect_time)
SELECT n, 1, 1, t, extract(year from t), extract(month from t), extract(day from t),
    CASE WHEN n % 5 = 0 THEN 0 ELSE 30 + n * 7 END,
    CASE WHEN n % 10 = 0 THEN 214 WHEN n % 5 = 0 THEN 203 ELSE 900 END,
    '127.0.0.1', 1, 1, 1 + n % 3, 1 + (n + 1) % 3, '100' || (n % 3), '127.0.0.1', 'user' || (n % 3),
    '100' || ((n + 1) % 3), '127.0.0.1', 'user' || ((n + 1) % 3), t + interval '1 minute'
FROM (SELECT n, date_trunc('day', now()) + (8 + n % 10) * interval '1 hour' + n * interval '1 minute' AS t
      FROM generate_series(1, 40) AS n) AS s
WHERE NOT EXISTS (SELECT 1 FROM "T_Call_Info");
