-- Reports over all equipment, counted from the rows that the devices write. The kinds (p_kind): 1 gates
-- (alarms, mon_gates_eas), 2 self-service stations and 3 smart shelves (mon_stations of other types and
-- of type 3: events 5 book issued and 6 book returned of the list atop Stations.sql), 4 safekeepers and
-- vendings (sk_safekeepers: keepings sk_storage_cells, orders sk_orders, books taken out of a vending
-- sk_vending_books), 5 desktop readers (mon_device_data, the device's ok operations of the hour) and
-- 6 SKUD entrances (passes acs_events_histories by the entrance's readers).
-- The owner is that of login p_login_id; p_owner_id null is that owner, another owner gives no rows;
-- p_library_id null is all of that owner's libraries. Periods are whole days: p_date_start and
-- p_date_end are inclusive, null is open.

-- The devices of one kind, each with its operations, or once with a null date_event when it has none.
-- column_no places an operation among the report's columns (1 to 3), n is how many operations it stands
-- for, who the patron and book the book (for gates both are the alarm's tag).
CREATE OR REPLACE FUNCTION public.report_events_get(p_kind integer, p_library_id uuid, p_owner_id uuid,
                                                    p_login_id integer)
RETURNS TABLE (device_id text, device_name text, library_id uuid, date_event timestamp, event_id integer,
               column_no integer, n integer, who text, book text)
LANGUAGE sql STABLE AS $$
    WITH l AS (SELECT l.id FROM public.lib_libraries l
               WHERE l.owner_id = (SELECT a.owner_id FROM public.auth_logins a WHERE a.id = p_login_id)
                 AND (p_owner_id IS NULL OR l.owner_id = p_owner_id)
                 AND (p_library_id IS NULL OR l.id = p_library_id))
    SELECT g.id::text, g.name, g.library_id, e.date_value, NULL::integer, 1, 1, e.uid, e.uid
    FROM public.mon_gates g
    JOIN l ON l.id = g.library_id
    LEFT JOIN public.mon_gates_eas e ON e.gate_id = g.id
    WHERE p_kind = 1
    UNION ALL
    SELECT s.id::text, s.name, s.library_id, h.date_event, h.event_id, CASE h.event_id WHEN 5 THEN 1 ELSE 2 END,
           coalesce(h.count, 1), h.user_code, h.message
    FROM public.mon_stations s
    JOIN l ON l.id = s.library_id
    LEFT JOIN public.mon_stations_event_histories h ON h.station_id = s.id AND h.event_id IN (5, 6)
    WHERE (p_kind = 2 AND s.station_type_id NOT IN (3, 4, 7)) OR (p_kind = 3 AND s.station_type_id = 3)
    UNION ALL
    SELECT s.id::text, s.name, s.library_id, x.at, NULL, x.column_no, 1, x.who, x.book
    FROM public.sk_safekeepers k
    JOIN public.mon_stations s ON s.id = k.id
    JOIN l ON l.id = s.library_id
    LEFT JOIN (SELECT c.safe_keeper_id AS id, c.date_open AS at, 1 AS column_no, c.reader_rfid AS who, NULL AS book
               FROM public.sk_storage_cells c
               UNION ALL
               SELECT o.safe_keeper_id, o.date_created, 2, o.reader_rfid, NULL FROM public.sk_orders o
               UNION ALL
               SELECT v.vending_station_id, v.date_out, 3, v.user_code, v.book_name FROM public.sk_vending_books v
               WHERE v.date_out IS NOT NULL AND v.user_code IS NOT NULL) x ON x.id = k.id
    WHERE p_kind = 4 AND NOT k.is_deleted
    UNION ALL
    SELECT d.id::text, d.name, d.library_id, x.date_value::date + make_interval(hours => x.hour_value), NULL, 1,
           x.device_ok_count, NULL, NULL
    FROM public.mon_devices d
    JOIN l ON l.id = d.library_id
    LEFT JOIN public.mon_device_data x ON x.device_id = d.id AND x.device_ok_count > 0
    WHERE p_kind = 5
    UNION ALL
    SELECT n.id::text, n.name, n.library_id, h.event_date, NULL, 1, 1, h.rfid_code, NULL
    FROM public.acs_entrances n
    JOIN l ON l.id = n.library_id
    LEFT JOIN (public.acs_events_histories h JOIN public.acs_readers r ON r.id = h.reader_id) ON r.entrance_id = n.id
    WHERE p_kind = 6;
$$;

-- The kind's operations of the columns p_columns in the period: their average per day of the period,
-- total, largest and smallest day (of the days with operations), distinct patrons (or tags), the
-- devices with the most and the fewest (of all the kind's devices), and the device of the latest.
CREATE OR REPLACE FUNCTION public.report_period_get(p_kind integer, p_columns integer[], p_date_start timestamp,
                                                    p_date_end timestamp, p_library_id uuid, p_owner_id uuid,
                                                    p_login_id integer)
RETURNS TABLE (per_day double precision, by_period integer, max_per_day integer, min_per_day integer,
               who_count integer, most_active text, least_active text, last_device_name text, last_id text,
               last_library_id uuid, last_date timestamp)
LANGUAGE sql STABLE AS $$
    WITH d AS (SELECT * FROM public.report_events_get(p_kind, p_library_id, p_owner_id, p_login_id)),
    e AS (SELECT * FROM d
          WHERE d.date_event IS NOT NULL AND d.column_no = ANY (p_columns)
            AND (p_date_start IS NULL OR d.date_event::date >= p_date_start::date)
            AND (p_date_end IS NULL OR d.date_event::date <= p_date_end::date)),
    days AS (SELECT e.date_event::date AS day, sum(e.n) AS n FROM e GROUP BY 1),
    devices AS (SELECT v.device_name, (SELECT coalesce(sum(e.n), 0) FROM e WHERE e.device_id = v.device_id) AS n
                FROM (SELECT DISTINCT d.device_id, d.device_name FROM d) v)
    SELECT coalesce(a.n, 0)::double precision / greatest(a.days, 1), coalesce(a.n, 0)::integer, a.max_n::integer,
           a.min_n::integer, (SELECT count(DISTINCT e.who) FROM e)::integer,
           (SELECT v.device_name FROM devices v ORDER BY v.n DESC, v.device_name LIMIT 1),
           (SELECT v.device_name FROM devices v ORDER BY v.n, v.device_name DESC LIMIT 1),
           x.device_name, x.device_id, x.library_id, x.date_event
    FROM (SELECT sum(y.n) AS n, max(y.n) AS max_n, min(y.n) AS min_n,
                 coalesce(p_date_end::date, max(y.day)) - coalesce(p_date_start::date, min(y.day)) + 1 AS days
          FROM days y) a
    LEFT JOIN LATERAL (SELECT * FROM e ORDER BY e.date_event DESC LIMIT 1) x ON true;
$$;

-- One row per device of the kind: c[period][column] counts today, over the last seven days, this month,
-- this year and overall (periods 1 to 5) the operations of columns 1 to 3, and in column 4 the distinct
-- patrons; and the device's latest operation.
CREATE OR REPLACE FUNCTION public.report_advanced_get(p_kind integer, p_library_id uuid, p_owner_id uuid,
                                                      p_login_id integer)
RETURNS TABLE (id text, name text, c integer[], last_date timestamp, last_event_id integer, last_book text)
LANGUAGE sql STABLE AS $$
    WITH e AS (SELECT * FROM public.report_events_get(p_kind, p_library_id, p_owner_id, p_login_id)),
    p (no, since) AS (VALUES (1, current_date), (2, current_date - 6), (3, date_trunc('month', current_date)::date),
                             (4, date_trunc('year', current_date)::date), (5, '-infinity'::date)),
    t AS (SELECT e.device_id, p.no,
                 ARRAY[sum(e.n) FILTER (WHERE e.column_no = 1), sum(e.n) FILTER (WHERE e.column_no = 2),
                       sum(e.n) FILTER (WHERE e.column_no = 3), count(DISTINCT e.who)] AS c
          FROM e JOIN p ON e.date_event::date >= p.since
          GROUP BY 1, 2)
    SELECT d.device_id, d.device_name,
           ARRAY(SELECT ARRAY[coalesce(t.c[1], 0), coalesce(t.c[2], 0), coalesce(t.c[3], 0), coalesce(t.c[4], 0)]
                 FROM p LEFT JOIN t ON t.device_id = d.device_id AND t.no = p.no ORDER BY p.no)::integer[],
           x.date_event, x.event_id, x.book
    FROM (SELECT DISTINCT e.device_id, e.device_name FROM e) d
    LEFT JOIN LATERAL (SELECT * FROM e WHERE e.device_id = d.device_id AND e.date_event IS NOT NULL
                       ORDER BY e.date_event DESC LIMIT 1) x ON true
    ORDER BY d.device_name, d.device_id;
$$;

-- Each kind of equipment with its number of devices and of operations today.
CREATE OR REPLACE FUNCTION public.web_report_dashboard_get(p_library_id uuid, p_owner_id uuid, p_login_id integer)
RETURNS TABLE (id integer, name text, devices_count integer, operations_today integer)
LANGUAGE sql STABLE AS $$
    SELECT k.id, k.name, count(DISTINCT e.device_id)::integer,
           coalesce(sum(e.n) FILTER (WHERE e.date_event::date = current_date), 0)::integer
    FROM (VALUES (1, 'Противокражные системы'), (2, 'Станции самообслуживания'), (3, 'Умные полки'),
                 (4, 'Камеры хранения'), (5, 'Настольные считыватели'), (6, 'СКУД')) k(id, name)
    LEFT JOIN LATERAL public.report_events_get(k.id, p_library_id, p_owner_id, p_login_id) e ON true
    GROUP BY k.id, k.name
    ORDER BY k.id;
$$;

CREATE OR REPLACE FUNCTION public.web_report_gates_get(p_date_start timestamp, p_date_end timestamp, p_library_id uuid,
                                                       p_owner_id uuid, p_login_id integer)
RETURNS TABLE (alarms_per_day double precision, alarms_by_period integer, max_avg_alarms_per_day integer,
               min_avg_alarms_per_day integer, books_by_period integer, most_active_system text,
               least_active_system text, last_system text, last_system_id uuid, last_system_library_id uuid,
               last_alarm_date timestamp)
LANGUAGE sql STABLE AS $$
    SELECT r.per_day, r.by_period, r.max_per_day, r.min_per_day, r.who_count, r.most_active, r.least_active,
           r.last_device_name, r.last_id::uuid, r.last_library_id, r.last_date
    FROM public.report_period_get(1, '{1}', p_date_start, p_date_end, p_library_id, p_owner_id, p_login_id) r;
$$;

-- LastBook: the catalogue book (of the gate's library) whose code the latest alarm's tag carries, else the tag.
CREATE OR REPLACE FUNCTION public.web_report_gates_advanced_get(p_library_id uuid, p_owner_id uuid, p_login_id integer)
RETURNS TABLE (id uuid, name text, alarms_today integer, alarms_by_last_week integer, alarms_by_current_month integer,
               alarms_by_current_year integer, alarms_overall integer, last_alarm timestamp, last_book text)
LANGUAGE sql STABLE AS $$
    SELECT a.id::uuid, a.name, a.c[1][1], a.c[2][1], a.c[3][1], a.c[4][1], a.c[5][1], a.last_date,
           coalesce((SELECT x.book_name FROM public.mon_gates g JOIN public.lib_books x ON x.library_id = g.library_id
                     WHERE g.id = a.id::uuid AND x.book_code = a.last_book ORDER BY x.id LIMIT 1), a.last_book)
    FROM public.report_advanced_get(1, p_library_id, p_owner_id, p_login_id) a;
$$;

CREATE OR REPLACE FUNCTION public.web_report_stations_get(p_date_start timestamp, p_date_end timestamp,
                                                          p_library_id uuid, p_owner_id uuid, p_login_id integer)
RETURNS TABLE (operations_per_day double precision, operations_by_period integer, max_avg_operations_per_day integer,
               min_avg_operations_per_day integer, readers_by_period integer, most_active_station text,
               least_active_station text, last_station text, last_station_id uuid, last_station_library_id uuid,
               last_operation_date timestamp)
LANGUAGE sql STABLE AS $$
    SELECT r.per_day, r.by_period, r.max_per_day, r.min_per_day, r.who_count, r.most_active, r.least_active,
           r.last_device_name, r.last_id::uuid, r.last_library_id, r.last_date
    FROM public.report_period_get(2, '{1,2}', p_date_start, p_date_end, p_library_id, p_owner_id, p_login_id) r;
$$;

CREATE OR REPLACE FUNCTION public.web_report_stations_advanced_get(p_library_id uuid, p_owner_id uuid,
                                                                   p_login_id integer)
RETURNS TABLE (id uuid, name text, checkouts_today integer, checkins_today integer, checkouts_by_last_week integer,
               checkins_by_last_week integer, checkouts_by_current_month integer, checkins_by_current_month integer,
               checkouts_by_current_year integer, checkins_by_current_year integer, checkouts_overall integer,
               checkins_overall integer, last_operation_date timestamp, last_operation_event_id integer,
               last_book text)
LANGUAGE sql STABLE AS $$
    SELECT a.id::uuid, a.name, a.c[1][1], a.c[1][2], a.c[2][1], a.c[2][2], a.c[3][1], a.c[3][2], a.c[4][1], a.c[4][2],
           a.c[5][1], a.c[5][2], a.last_date, a.last_event_id, a.last_book
    FROM public.report_advanced_get(2, p_library_id, p_owner_id, p_login_id) a;
$$;

-- The smart shelves' period report counts the returns (event 6).
CREATE OR REPLACE FUNCTION public.web_report_smart_shelves_get(p_date_start timestamp, p_date_end timestamp,
                                                               p_library_id uuid, p_owner_id uuid, p_login_id integer)
RETURNS TABLE (returns_per_day double precision, returns_by_period integer, max_avg_returns_per_day integer,
               min_avg_returns_per_day integer, readers_by_period integer, most_active_station text,
               least_active_station text, last_station text, last_station_id uuid, last_station_library_id uuid,
               last_return_date timestamp)
LANGUAGE sql STABLE AS $$
    SELECT r.per_day, r.by_period, r.max_per_day, r.min_per_day, r.who_count, r.most_active, r.least_active,
           r.last_device_name, r.last_id::uuid, r.last_library_id, r.last_date
    FROM public.report_period_get(3, '{2}', p_date_start, p_date_end, p_library_id, p_owner_id, p_login_id) r;
$$;

CREATE OR REPLACE FUNCTION public.web_report_smart_shelves_advanced_get(p_library_id uuid, p_owner_id uuid,
                                                                        p_login_id integer)
RETURNS TABLE (id uuid, name text, booktakes_today integer, checkins_today integer, booktakes_by_last_week integer,
               checkins_by_last_week integer, booktakes_by_current_month integer, checkins_by_current_month integer,
               booktakes_by_current_year integer, checkins_by_current_year integer, booktakes_overall integer,
               checkins_overall integer, last_operation_date timestamp, last_operation_event_id integer,
               last_book text)
LANGUAGE sql STABLE AS $$
    SELECT a.id::uuid, a.name, a.c[1][1], a.c[1][2], a.c[2][1], a.c[2][2], a.c[3][1], a.c[3][2], a.c[4][1], a.c[4][2],
           a.c[5][1], a.c[5][2], a.last_date, a.last_event_id, a.last_book
    FROM public.report_advanced_get(3, p_library_id, p_owner_id, p_login_id) a;
$$;

-- The safekeepers' period report counts the things put in (keepings).
CREATE OR REPLACE FUNCTION public.web_report_safe_keepers_get(p_date_start timestamp, p_date_end timestamp,
                                                              p_library_id uuid, p_owner_id uuid, p_login_id integer)
RETURNS TABLE (put_things_per_day double precision, put_things_by_period integer, max_avg_put_things_per_day integer,
               min_avg_put_things_per_day integer, most_active_station text, least_active_station text,
               last_station text, last_station_id uuid, last_station_library_id uuid, last_put_things_date timestamp)
LANGUAGE sql STABLE AS $$
    SELECT r.per_day, r.by_period, r.max_per_day, r.min_per_day, r.most_active, r.least_active, r.last_device_name,
           r.last_id::uuid, r.last_library_id, r.last_date
    FROM public.report_period_get(4, '{1}', p_date_start, p_date_end, p_library_id, p_owner_id, p_login_id) r;
$$;

CREATE OR REPLACE FUNCTION public.web_report_safe_keepers_advanced_get(p_library_id uuid, p_owner_id uuid,
                                                                       p_login_id integer)
RETURNS TABLE (id uuid, name text, keepings_today integer, orders_today integer, vendings_today integer,
               keepings_by_last_week integer, orders_by_last_week integer, vendings_by_last_week integer,
               keepings_by_current_month integer, orders_by_current_month integer, vendings_by_current_month integer,
               keepings_by_current_year integer, orders_by_current_year integer, vendings_by_current_year integer,
               keepings_overall integer, orders_overall integer, vendings_overall integer,
               last_operation_date timestamp)
LANGUAGE sql STABLE AS $$
    SELECT a.id::uuid, a.name, a.c[1][1], a.c[1][2], a.c[1][3], a.c[2][1], a.c[2][2], a.c[2][3], a.c[3][1], a.c[3][2],
           a.c[3][3], a.c[4][1], a.c[4][2], a.c[4][3], a.c[5][1], a.c[5][2], a.c[5][3], a.last_date
    FROM public.report_advanced_get(4, p_library_id, p_owner_id, p_login_id) a;
$$;

CREATE OR REPLACE FUNCTION public.web_report_desktop_readers_get(p_date_start timestamp, p_date_end timestamp,
                                                                 p_library_id uuid, p_owner_id uuid, p_login_id integer)
RETURNS TABLE (operations_per_day double precision, operations_by_period integer, max_avg_operations_per_day integer,
               min_avg_operations_per_day integer, most_active_device text, least_active_device text,
               last_device text, last_device_id uuid, last_device_library_id uuid, last_operation_date timestamp)
LANGUAGE sql STABLE AS $$
    SELECT r.per_day, r.by_period, r.max_per_day, r.min_per_day, r.most_active, r.least_active, r.last_device_name,
           r.last_id::uuid, r.last_library_id, r.last_date
    FROM public.report_period_get(5, '{1}', p_date_start, p_date_end, p_library_id, p_owner_id, p_login_id) r;
$$;

CREATE OR REPLACE FUNCTION public.web_report_desktop_readers_advanced_get(p_library_id uuid, p_owner_id uuid,
                                                                          p_login_id integer)
RETURNS TABLE (id uuid, name text, operations_today integer, operations_by_last_week integer,
               operations_by_current_month integer, operations_by_current_year integer, operations_overall integer,
               last_operation timestamp)
LANGUAGE sql STABLE AS $$
    SELECT a.id::uuid, a.name, a.c[1][1], a.c[2][1], a.c[3][1], a.c[4][1], a.c[5][1], a.last_date
    FROM public.report_advanced_get(5, p_library_id, p_owner_id, p_login_id) a;
$$;

CREATE OR REPLACE FUNCTION public.web_report_skud_get(p_date_start timestamp, p_date_end timestamp, p_library_id uuid,
                                                      p_owner_id uuid, p_login_id integer)
RETURNS TABLE (passes_per_day double precision, passes_by_period integer, max_avg_passes_per_day integer,
               min_avg_passes_per_day integer, readers_by_period integer, most_active_entrance text,
               least_active_entrance text, last_entrance text, last_entrance_id integer,
               last_entrance_library_id uuid, last_pass_date timestamp)
LANGUAGE sql STABLE AS $$
    SELECT r.per_day, r.by_period, r.max_per_day, r.min_per_day, r.who_count, r.most_active, r.least_active,
           r.last_device_name, r.last_id::integer, r.last_library_id, r.last_date
    FROM public.report_period_get(6, '{1}', p_date_start, p_date_end, p_library_id, p_owner_id, p_login_id) r;
$$;

-- Unique passes are the distinct cards that passed.
CREATE OR REPLACE FUNCTION public.web_report_skud_advanced_get(p_library_id uuid, p_owner_id uuid, p_login_id integer)
RETURNS TABLE (id integer, name text, passes_today integer, unique_passes_today integer, passes_by_last_week integer,
               unique_passes_by_last_week integer, passes_by_current_month integer,
               unique_passes_by_current_month integer, passes_by_current_year integer,
               unique_passes_by_current_year integer, passes_overall integer, unique_passes_overall integer,
               last_operation_date timestamp)
LANGUAGE sql STABLE AS $$
    SELECT a.id::integer, a.name, a.c[1][1], a.c[1][4], a.c[2][1], a.c[2][4], a.c[3][1], a.c[3][4], a.c[4][1],
           a.c[4][4], a.c[5][1], a.c[5][4], a.last_date
    FROM public.report_advanced_get(6, p_library_id, p_owner_id, p_login_id) a;
$$;
